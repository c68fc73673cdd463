// Stand-in for the Unity engine: Social (the platform's achievements UI), IAchievement and Analytics.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>No achievements are stored on this machine's platform: the callback gets an empty array.</summary>
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }

		public static void ShowAchievementsUI() { Host.Log("Social: the achievements UI would open"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
	}
}

namespace UnityEngine.Analytics
{
	/// <summary>Nothing is sent: each event is printed on one line.</summary>
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}";
			Record("CustomEvent " + customEventName + data);
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Record("Transaction " + productId + " " + amount + " " + currency);
		}

		static void Record(string line)
		{
			Host.Log("Analytics: " + line);
		}
	}
}
