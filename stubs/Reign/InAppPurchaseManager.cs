// Stand-in for Reign's in-app purchases (the billing behind IAPDemo): no store can be reached here, so Init succeeds,
// every Buy calls back declined, restore and interrupted purchases find nothing. Only a test's own call
// (InAppPurchaseManager.PayNextPurchaseForTest) makes one purchase of a product pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Reign
{
	public enum InAppPurchaseAPIs { Windows_MicrosoftStore, BlackBerry_BlackBerryWorld, iOS_AppleStore, Android_GooglePlay }
	public enum InAppPurchaseTypes { consumable, nonConsumable }

	public class InAppPurchaseID
	{
		internal readonly string id;

		public InAppPurchaseID(string id, decimal price, string currencySymbol, InAppPurchaseTypes type) { this.id = id; }
	}

	public class InAppPurchaseInfo { }

	public class InAppPurchaseDesc
	{
		public bool Testing;
		public bool ClearNativeCache;
		public InAppPurchaseID[] Editor_InAppIDs;
		public InAppPurchaseAPIs WinRT_InAppPurchaseAPI;
		public InAppPurchaseID[] WinRT_MicrosoftStore_InAppIDs;
		public InAppPurchaseAPIs WP8_InAppPurchaseAPI;
		public InAppPurchaseID[] WP8_MicrosoftStore_InAppIDs;
		public InAppPurchaseAPIs BB10_InAppPurchaseAPI;
		public InAppPurchaseID[] BB10_BlackBerryWorld_InAppIDs;
		public InAppPurchaseAPIs iOS_InAppPurchaseAPI;
		public InAppPurchaseID[] iOS_AppleStore_InAppIDs;
		public string iOS_AppleStore_SharedSecretKey;
		public InAppPurchaseAPIs Android_InAppPurchaseAPI;
		public InAppPurchaseID[] Android_GooglePlay_InAppIDs;
		public string Android_GooglePlay_Base64Key;
		public InAppPurchaseID[] Android_Amazon_InAppIDs;
		public InAppPurchaseID[] Android_Samsung_InAppIDs;
		public string Android_Samsung_ItemGroupID;
	}

	public class InAppPurchaseAPI
	{
		readonly InAppPurchaseID[] ids;

		internal InAppPurchaseAPI(InAppPurchaseID[] ids) { this.ids = ids ?? new InAppPurchaseID[0]; }

		public void Buy(string inAppID, Action<string, string, bool> purchasedCallback)
		{
			if (InAppPurchaseManager.paidForTest.Remove(inAppID)) {
				Host.Log("[Reign IAP] purchase of " + inAppID + " paid");
				purchasedCallback(inAppID, "receipt-" + inAppID, true);
			} else {
				Host.Log("[Reign IAP] purchase of " + inAppID + " declined");
				purchasedCallback(inAppID, null, false);
			}
		}

		public void Restore(Action<string, bool> restoreCallback)
		{
			Host.Log("[Reign IAP] restore found nothing");
		}

		public void GetProductInfo(Action<InAppPurchaseInfo[], bool> callback)
		{
			InAppPurchaseInfo[] infos = new InAppPurchaseInfo[ids.Length];
			for (int i = 0; i < infos.Length; i++) infos[i] = new InAppPurchaseInfo();
			callback(infos, true);
		}

		public void AwardInterruptedPurchases(Action<string, bool> callback)
		{
			Host.Log("[Reign IAP] no interrupted purchases");
		}
	}

	public static class InAppPurchaseManager
	{
		internal static readonly List<string> paidForTest = new List<string>();

		public static InAppPurchaseAPI MainInAppAPI { get; private set; }

		public static void Init(InAppPurchaseDesc desc, Action<bool> createdCallback)
		{
			MainInAppAPI = new InAppPurchaseAPI(desc.Android_GooglePlay_InAppIDs);
			Host.Log("[Reign IAP] store initialised with " + (desc.Android_GooglePlay_InAppIDs?.Length ?? 0) + " products");
			createdCallback(true);
		}

		/// <summary>Test hook: the next Buy of this product pays (once).</summary>
		public static void PayNextPurchaseForTest(string inAppID) { paidForTest.Add(inAppID); }

		/// <summary>Test hook: forgets purchases made to pay and not yet bought.</summary>
		public static void ResetForTest() { paidForTest.Clear(); }
	}
}
