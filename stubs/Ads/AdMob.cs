// Stand-in for Google Mobile Ads (AdMob), called by the project's Advertisements helper and the reward screens:
// no rewarded video is loaded until a test's own call (RewardBasedVideoAd.SupplyAdForTest) supplies one, and no
// interstitial ever is; showing a supplied rewarded video raises OnAdRewarded.
// The remaining types are only named in the project's GoogleMobileAds/Common/AdClients.cs.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;

		int loaded;

		RewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId) { Host.Log("[AdMob] load rewarded video " + adUnitId + ": " + (loaded > 0 ? "loaded" : "none to load")); }

		public bool IsLoaded() { return loaded > 0; }

		public void Show()
		{
			if (loaded == 0) {
				Host.Log("[AdMob] no rewarded video to show");
				return;
			}
			loaded--;
			Host.Log("[AdMob] rewarded video watched to the end");
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
		}

		/// <summary>Test hook: one rewarded video is loaded.</summary>
		public static void SupplyAdForTest() { Instance.loaded++; }

		/// <summary>Test hook: nothing loaded, no handlers left from earlier tests (call before loading a scene).</summary>
		public static void ResetForTest() { Instance.loaded = 0; Instance.OnAdRewarded = null; }
	}

	/// <summary>No interstitial can be had here: the ad only prints what it is asked to do.</summary>
	public class InterstitialAd
	{
		readonly string adUnitId;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { Host.Log("[AdMob] load interstitial " + adUnitId + ": none to load"); }

		public bool IsLoaded() { return false; }

		public void Show() { Host.Log("[AdMob] no interstitial to show"); }
	}

	/// <summary>No banner ad can be had here: the view only prints what it is asked to do.</summary>
	public class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { Host.Log("[AdMob] load banner " + adUnitId + ": none to load"); }

		public void Show() { Host.Log("[AdMob] banner shown (empty)"); }

		public void Hide() { Host.Log("[AdMob] banner hidden"); }
	}
}
