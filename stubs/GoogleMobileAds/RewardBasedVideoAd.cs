// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api, rewarded video): an ad loads on the next frame; showing it opens, starts, rewards and closes it on the frames after.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class RewardBasedVideoAd
	{
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("GoogleMobileAds: load rewarded video " + adUnitId);
			// This stub always loads the ad on the next frame and never raises OnAdFailedToLoad,
			// unlike the SDK, where a request can fail.
			UnityMainThreadDispatcher.Instance().Enqueue(Load());
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("GoogleMobileAds: show rewarded video");
			UnityMainThreadDispatcher.Instance().Enqueue(Play());
		}

		IEnumerator Load()
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			yield break;
		}

		IEnumerator Play()
		{
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			yield return null;
			Debug.Log("GoogleMobileAds: rewarded 1 coins");
			// The reward here is always Type "coins", Amount 1, unlike the SDK, which reports the
			// reward set for the ad unit.
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
