using UnityEngine.Advertisements;

/// <summary>
/// The Unity Ads zone that plays rewarded videos.
/// </summary>
public static class VelrinorUnityAds
{
	public static string ZoneRewardString = "rewardedVideo";

	public static bool isReady(string zone)
	{
		return Advertisement.IsReady(zone);
	}

	public static void ShowAds(string zone, ShowOptions options)
	{
		Advertisement.Show(zone, options);
	}
}
