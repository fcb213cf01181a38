using UnityEngine;

/// <summary>
/// The game's sounds and vibration. The clips and the vibrator are not here, so each call does
/// nothing.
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
