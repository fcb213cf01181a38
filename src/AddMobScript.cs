/*
 * Runs a rewarded video ad with a one-hour cooldown kept as a saved time string. Start checks the
 * cooldown, loads an ad and wires the button, which shows the ad only when it is loaded and the
 * cooldown is over, and otherwise requests a new ad. When the ad closes, a reward flag set by the
 * rewarded event decides whether the bonus is granted before the timer is refreshed, and another
 * ad is loaded for next time. CheckAddTime and the TimeDemo coroutine share isTimeComplet and
 * TimerText, showing "Play" or a countdown.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using JsonData;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AddMobScript : BaseScene
{
    public Button video;
    public Text TimerText;
    /// <summary>
    /// Set only by the rewarded event and cleared before each Show, so a reward from an earlier
    /// video cannot carry over.
    /// </summary>
    private bool isRewarded;
    /// <summary>
    /// True once the hour since the last Show has passed; the button checks it before showing the
    /// ad.
    /// </summary>
    private bool isTimeComplet;
    private RewardBasedVideoAd rewardBasedVideo;


    void Start()
    {
        CheckAddTime();
        AddVideoReward();
        initAdmob();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {

            Debug.Log(KeyCode.Escape + "-----------------");
        }


    }
    void AddVideoReward()
    {

        string adId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

        // AddVideoReward runs at Start, on a button press with no ready ad, and after every close,
        // so it must cope with repeated calls on the same shared instance.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adId);
        // Removing each handler before adding it keeps exactly one subscription per handler
        // however many times this method runs, so a close or reward is not handled twice.
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

    }

    // The ad object outlives the lobby: a lobby loaded again would otherwise redeem each video once more.
    void OnDestroy()
    {
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    void initAdmob()
    {
        video.onClick.AddListener(delegate ()
        {
            {
                if (rewardBasedVideo.IsLoaded() && isTimeComplet)
                {
                    isRewarded = false;
                    rewardBasedVideo.Show();
                    // The cooldown starts when the video is shown, not when it is rewarded or
                    // closed.
                    PlayerConfig.SaveVideoAddTime(DateTime.Now.ToString());
                }
                else
                {
                    isRewarded = false;
                    AddVideoReward();
                }
            }
        });


    }

    //user adding chips
    public IEnumerator ThisWillBeExecutedOnTheMainThread()
    {
        GameController.Instance.GetVideoBonus();
        CheckAddTime();
        yield return null;

    }

    #region Handler_Method
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
      
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
       
        if (isRewarded)
        {
            // The bonus and the timer refresh are queued on the dispatcher rather than run inside
            // the ad callback.
            UnityMainThreadDispatcher.Instance().Enqueue(ThisWillBeExecutedOnTheMainThread());
        }
        else
        {
            // Closed before the reward: the hour saved at Show counts down all the same.
            UnityMainThreadDispatcher.Instance().Enqueue(CheckAddTime);
        }
        //Reset Ads for Next time
        AddVideoReward();
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
       
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
       

    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {

    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Only marks the reward; the chips are granted later in the closed handler, so a reward
        // counts only once the video is closed.
        isRewarded = true;
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print("User rewarded with: " + amount.ToString() + " " + type);
        Debug.Log("User rewarded with: " + amount.ToString() + " " + type);
        
    } 
    #endregion

    private void CheckAddTime()
    {
        // An empty saved value falls back to now, which the next condition treats as ready; the
        // string is written and parsed with the same current-culture format.
        DateTime SaveDate = Convert.ToDateTime(string.IsNullOrEmpty(PlayerConfig.GetVideoAddTime()) ? DateTime.Now.ToString() : PlayerConfig.GetVideoAddTime());
        // Ready when nothing is saved or more than an hour has passed, e.g. saved 10:15:00 unlocks
        // after 11:15:00; otherwise a countdown coroutine starts.
        if (string.IsNullOrEmpty(PlayerConfig.GetVideoAddTime()) || DateTime.Now > SaveDate.AddHours(1))
        {
            TimerText.text = "Play";
            isTimeComplet = true;
        }
        else
        {
            StartCoroutine(TimeDemo(DateTime.Now, SaveDate.AddHours(1)));
        }

    }
    /// <summary>
    /// Counts down to end, one frame at a time, by adding Time.deltaTime to its own copy of Now
    /// instead of rereading the clock, then sets "Play" and stops.
    /// </summary>
    public IEnumerator TimeDemo(DateTime Now, DateTime end)
    {
        while (true)
        {

            TimeSpan ts = end - Now;
            // Formats the remaining time as hh:mm:ss; with the under-one-hour gap from
            // CheckAddTime, 29 minutes 5 seconds left shows "00:29:05".
            string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            if (Now < end)
            {
                isTimeComplet = false;
                TimerText.text = timeText;
            }
            else
            {
                isTimeComplet = true;
                TimerText.text = "Play";
                yield break;
            }
            

            yield return null;
            Now = Now.Add(TimeSpan.FromSeconds(Time.deltaTime));
        }
    }

}
