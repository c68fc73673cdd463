/// <summary>
/// Whether the AdMob interstitial is cached; GameManager asks it beside Vungle and Chartboost.
/// </summary>
public static class InterstitialAdDemo
{
	public static bool AdCachedStatus()
	{
		return Advertisements.isReadyInter();
	}
}
