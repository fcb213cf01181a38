/*
 * Drives a turn countdown ring. On enable it sets a 30 s span (15 s in FAST mode), resumes from
 * PlayerController.PlayerTurnAnimationTime when that is non-zero, and then shrinks the Image fill
 * on each physics step. Near the end the ring turns red, vibrates once per enable and plays the
 * time-up sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AssemblyCSharp;

public class PlayerTimer : MonoBehaviour
{
	bool isTimerDelayedBeforeStartFinished = false;
	Image TimeViewer;
	float ElapsedTime;
	float AnimationTime;
	bool IsVibrate = false;
	float WarningTimeStart;
	/// <summary>
	/// This field is static, so every PlayerTimer shares it: OnEnable sets it true, and the first
	/// timer to reach zero clears it and posts the end notification.
	/// </summary>
	public static bool TimeRunOut=true;
		
	void OnEnable()
	{
     	AnimationTime = 30f;
		if (GameController.Instance.ModeOfSpeed == GameSpeedMode.FAST) 
		{
			AnimationTime = AnimationTime/2; // 2 Time fast for 15 sec
		}
		if (PlayerController.PlayerTurnAnimationTime == 0) 
		{
			ElapsedTime = AnimationTime;
		} 
		else 
		{
			ElapsedTime = PlayerController.PlayerTurnAnimationTime;
		}
		isTimerDelayedBeforeStartFinished = true;
		TimeViewer = gameObject.GetComponent<Image>();
		TimeViewer.color=Color.green;
		TimeRunOut = true;
		IsVibrate = false;
		TimeViewer.fillAmount = 1;
	}

	void FixedUpdate()
	{
		if (isTimerDelayedBeforeStartFinished)
		{
			ElapsedTime -= Time.deltaTime;
			TimeViewer.fillAmount = ElapsedTime/AnimationTime;
			// The warning threshold is 25% of the span, with both sides rounded. For 30 s, 7.5
			// rounds to 8, so the ring turns red once ElapsedTime rounds to 8 or less.
			if(Math.Round(ElapsedTime,0) <= Math.Round( ((AnimationTime*25)/100),0)){
				TimeViewer.color=Color.red;
				if(!IsVibrate)
				{
					WarningTimeStart = ElapsedTime;
					Vibrate();
					IsVibrate = true;
				}
				TimeRunningOut();
			}
		}
		if (ElapsedTime <= 0)
		{
			// This stops any further decrement; only OnEnable starts the countdown again.
			isTimerDelayedBeforeStartFinished = false;
			if(TimeRunOut){
				TimeRunOut = false;
				this.PostNotification("PlayerController.WaveAnimEnd");
                
		}
	}
}
	public void Vibrate()
	{
		SoundManager.instance.vibrate();
	}
	public void TimeRunningOut()
	{
		SoundManager.instance.StartAudioTimeUpSound ();
	}
}
