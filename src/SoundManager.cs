using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The game's sounds and vibration. Each sound plays its own clip on the AudioSource while the sound
/// setting (PlayerConfig.GetSoundata) is on; vibrate() vibrates the device while the vibration setting is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource Source;
	public AudioClip ClickSound;
	public AudioClip ChipCollectSound;
	public AudioClip SideShowAcDcSound;
	public AudioClip TimeUpSound;
	public AudioClip TurnCoinSound;
	public AudioClip MyPackSound;
	public AudioClip SimpleShowSound;
	public AudioClip HammerSound;
	public AudioClip SeenByOtherSound;
	public AudioClip OtherWinnerSound;

	void Awake()
	{
		instance = this;
	}

	void Play(AudioClip Clip)
	{
		if (PlayerConfig.GetSoundata() == 1)
		{
			Source.PlayOneShot(Clip);
		}
	}

	public void StartAudioClickSound() { Play(ClickSound); }
	public void StartAudioChipCollectSound() { Play(ChipCollectSound); }
	public void StartAudioSideShowAcDcSound() { Play(SideShowAcDcSound); }
	public void StartAudioTimeUpSound() { Play(TimeUpSound); }
	public void StartAudioTurnCoinSound() { Play(TurnCoinSound); }
	public void StartAudioMyPackSound() { Play(MyPackSound); }
	public void StartAudioSimpleShowSound() { Play(SimpleShowSound); }
	public void StartAudioHammerSound() { Play(HammerSound); }
	public void StartAudioSeenByOtherSound() { Play(SeenByOtherSound); }
	public void StartAudioOtherWinnerSound() { Play(OtherWinnerSound); }

	public void vibrate()
	{
		if (PlayerConfig.GetVibrationData() == 1)
		{
			Handheld.Vibrate();
		}
	}
}
