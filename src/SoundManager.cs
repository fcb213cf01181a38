using UnityEngine;

/// <summary>
/// The game's sounds and vibration. The clips and the device's vibrator are not here, so each call
/// is a plain no-op stand-in; callers reach it through the static instance set in Awake.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	void Awake()
	{
		instance = this;
	}

	public void StartAudioClickSound() { }
	public void StartAudioChipCollectSound() { }
	public void StartAudioSideShowAcDcSound() { }
	public void StartAudioTimeUpSound() { }
	public void StartAudioTurnCoinSound() { }
	public void StartAudioMyPackSound() { }
	public void StartAudioSimpleShowSound() { }
	public void StartAudioHammerSound() { }
	public void StartAudioSeenByOtherSound() { }
	public void StartAudioOtherWinnerSound() { }
	public void vibrate() { }
}
