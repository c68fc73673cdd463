using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob helper made by Create and kept across scenes: the rewarded video, the interstitial and the
/// banner. The interstitial and banner are never shown once ads are removed.
/// </summary>
public class Advertisements : MonoBehaviour
{
	public static Advertisements singleton;
	public RewardBasedVideoAd rewardBasedVideo;

	const string rewardVideoUnitId = "ADMOB_REWARDED_VIDEO_ID";
	const string interstitialUnitId = "ADMOB_INTERSTITIAL_ID";
	const string bannerUnitId = "ADMOB_BANNER_ID";

	static InterstitialAd interstitial;
	static BannerView banner;

	public static void Create()
	{
		if (singleton != null)
			return;

		GameObject adObject = new GameObject();
		singleton = adObject.AddComponent<Advertisements>();
		singleton.name = "Advertisements";
		DontDestroyOnLoad(singleton);

		singleton.cacheRewardVideo();
		cacheAd();
		if (Game.adsRemoved == 0)
		{
			banner = new BannerView(bannerUnitId, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public void cacheRewardVideo()
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardVideoUnitId);
	}

	public static void cacheAd()
	{
		if (Game.adsRemoved == 1 || isReadyInter())
			return;
		interstitial = new InterstitialAd(interstitialUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public static bool isReadyInter()
	{
		return Game.adsRemoved == 0 && interstitial != null && interstitial.IsLoaded();
	}

	public static void showAdClicked()
	{
		if (!isReadyInter())
			return;
		interstitial.Show();
		// An interstitial plays once, so the next one is loaded straight away.
		interstitial = null;
		cacheAd();
	}

	public static void visibilityChangeAd(bool visible)
	{
		if (banner == null)
			return;
		if (visible && Game.adsRemoved == 0)
			banner.Show();
		else
			banner.Hide();
	}
}
