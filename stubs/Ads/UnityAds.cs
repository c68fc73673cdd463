// Stand-in for Unity Ads (UnityEngine.Advertisements), called by VelrinorUnityAds and the reward screens: no ad
// is ready until a test's own call (Advertisement.SupplyAdForTest) supplies one; showing it completes it.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static int supplied;

		public static bool IsReady(string placementId) { return supplied > 0; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = supplied > 0 ? ShowResult.Finished : ShowResult.Failed;
			if (supplied > 0) supplied--;
			Host.Log("[UnityAds] ad at " + placementId + (result == ShowResult.Finished ? " watched to the end" : ": none to show"));
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		/// <summary>Test hook: one ad becomes ready (for any placement).</summary>
		public static void SupplyAdForTest() { supplied++; }

		/// <summary>Test hook: no ad ready.</summary>
		public static void ResetForTest() { supplied = 0; }
	}
}
