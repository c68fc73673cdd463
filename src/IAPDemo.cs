/*
 * Sets up one persistent in-app purchase object for the Reign purchase manager and turns store
 * results into in-game rewards. Create builds a hidden GameObject, runs createIAP to register
 * twelve product IDs in the descriptor for each store it lists, and calls
 * InAppPurchaseManager.Init. When that reports back, createdCallback asks for interrupted
 * purchases to be awarded. The static button handlers then send buy, restore and price requests to
 * InAppPurchaseManager.MainInAppAPI. Their callbacks match the returned ID against the item
 * fields, change the shared Game totals, save them and refresh any open store or garage screen, so
 * Create should run before any handler that uses MainInAppAPI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Reign;

public class IAPDemo : MonoBehaviour
{
		/// <summary>
		/// These are the product IDs compared against the ID each callback receives. item1 to item6
		/// add money, item7 and item8 unlock cars 12 and 13, item9 hides ads, and item10 to item12
		/// add stars. An ID that matches none of them grants nothing.
		/// </summary>
		public static string item1 = "com.velrinor.hotfoot2.moneypack1"; 
		public static string item2 = "com.velrinor.hotfoot2.moneypack2"; 
		public static string item3 = "com.velrinor.hotfoot2.moneypack3"; 
		public static string item4 = "com.velrinor.hotfoot2.moneypack4"; 
		public static string item5 = "com.velrinor.hotfoot2.moneypack5"; 
		public static string item6 = "com.velrinor.hotfoot2.moneypack6"; 
		public static string item7 = "com.velrinor.hotfoot2.car1"; 
		public static string item8 = "com.velrinor.hotfoot2.car2"; 
		public static string item9 = "com.velrinor.hotfoot2.removead"; 
		public static string item10 = "com.velrinor.hotfoot2.star3"; 
		public static string item11 = "com.velrinor.hotfoot2.star8"; 
		public static string item12 = "com.velrinor.hotfoot2.star15"; 

	
		
		/// <summary>
		/// Create sets this and it is kept across scene loads; it stays null until Create first
		/// runs.
		/// </summary>
		public static IAPDemo singleton;
		
		public IAPDemo()
		{
		}
		
		/// <summary>
		/// Returns the one shared instance and builds it on the first call. Later calls find
		/// singleton already set and skip createIAP, so Init runs only once per run.
		/// </summary>
		public static IAPDemo Create()
		{
				if (singleton == null) {
						GameObject gameObject = new GameObject ();
						singleton = gameObject.AddComponent<IAPDemo> ();
						singleton.name = "IAPDemo";
		
						// Initialize
						createIAP ();
		
						// Keeps the GameObject alive across scene loads, such as the one
						// backClicked starts.
						DontDestroyOnLoad (singleton);
				}
		
				return singleton;
		}
	
		/// <summary>
		/// Builds one array of product descriptors and points every platform field of the
		/// descriptor at it. It then starts initialisation with createdCallback as the completion
		/// handler. Prices are decimals with a "$" symbol. The money and star packs are consumable.
		/// The two cars and ad removal are non-consumable, and these are the only IDs
		/// restoreAppsCallback handles.
		/// </summary>
		public static void createIAP()
		{
				// Create our objects
				InAppPurchaseID[] iAPs = 
				{
						
						new InAppPurchaseID(item1, 0.99m, "$", InAppPurchaseTypes.consumable),		
						new InAppPurchaseID(item2, 1.99m, "$", InAppPurchaseTypes.consumable),		
						new InAppPurchaseID(item3, 2.99m, "$", InAppPurchaseTypes.consumable),	
						new InAppPurchaseID(item4, 3.99m, "$", InAppPurchaseTypes.consumable),
						new InAppPurchaseID(item5, 4.99m, "$", InAppPurchaseTypes.consumable),	
						new InAppPurchaseID(item6, 9.99m, "$", InAppPurchaseTypes.consumable),
						new InAppPurchaseID(item7, 4.99m, "$", InAppPurchaseTypes.nonConsumable),	
						new InAppPurchaseID(item8, 4.99m, "$", InAppPurchaseTypes.nonConsumable),	
						new InAppPurchaseID(item9, 0.99m, "$", InAppPurchaseTypes.nonConsumable),

						new InAppPurchaseID(item10, 0.99m, "$", InAppPurchaseTypes.consumable),		
						new InAppPurchaseID(item11, 1.99m, "$", InAppPurchaseTypes.consumable),		
						new InAppPurchaseID(item12, 2.99m, "$", InAppPurchaseTypes.consumable),	
				};
		
				// Every platform field is filled from the same iAPs array, so a new product needs
				// one new array entry plus a matching branch in each callback.
				InAppPurchaseDesc desc = new InAppPurchaseDesc();
				desc.Testing = false;
				desc.ClearNativeCache = false; // Set to true for testing
		
				// Editor
				desc.Editor_InAppIDs = iAPs;
		
				// WinRT
				desc.WinRT_InAppPurchaseAPI = InAppPurchaseAPIs.Windows_MicrosoftStore;
				// WinRT and WP8 both use the Microsoft store with the same IDs.
				desc.WinRT_MicrosoftStore_InAppIDs = iAPs;
		
				// WP8
				desc.WP8_InAppPurchaseAPI = InAppPurchaseAPIs.Windows_MicrosoftStore;
				desc.WP8_MicrosoftStore_InAppIDs = iAPs;
		
				// BB10
				desc.BB10_InAppPurchaseAPI = InAppPurchaseAPIs.BlackBerry_BlackBerryWorld;
				desc.BB10_BlackBerryWorld_InAppIDs = iAPs;
		
				// iOS
				desc.iOS_InAppPurchaseAPI = InAppPurchaseAPIs.iOS_AppleStore;
				desc.iOS_AppleStore_InAppIDs = iAPs;
				desc.iOS_AppleStore_SharedSecretKey = "YOUR_APPLE_SHARED_SECRET";  // Create password at itunesconnect.apple.com => My Account => View My Shared Secret
		
				// Android
				desc.Android_InAppPurchaseAPI = InAppPurchaseAPIs.Android_GooglePlay;
				desc.Android_GooglePlay_InAppIDs = iAPs;
				desc.Android_GooglePlay_Base64Key = "YOUR_GOOGLE_PLAY_BASE64_KEY";
				// The Amazon and Samsung lists are filled as well, although
				// Android_InAppPurchaseAPI selects Google Play.
				desc.Android_Amazon_InAppIDs = iAPs;
				desc.Android_Samsung_InAppIDs = iAPs;
				desc.Android_Samsung_ItemGroupID = string.Empty; // Ref: http://developer.samsung.com/iap/implementing-in-app-purchase/setup-inapp-items
		
				// Initialize
				InAppPurchaseManager.Init(desc, createdCallback);
		}

		/// <summary>
		/// Starts a purchase of the given ID. The result arrives later in buyAppCallback, which
		/// grants the reward only when succeeded is true.
		/// </summary>
		public static void buyItem (string item)
		{

				// Make In-App purchase
				InAppPurchaseManager.MainInAppAPI.Buy(item, buyAppCallback);
		}
		
		
		//Restore button clicked
		public static void restoreClicked()
		{
				// Restored items come back through restoreAppsCallback, which takes one ID per
				// call.
				InAppPurchaseManager.MainInAppAPI.Restore(restoreAppsCallback);
		}
		
		
		// Price Info button clicked
		public static void getPriceInfoClicked()
		{
				// Results arrive in productInfoCallback.
				InAppPurchaseManager.MainInAppAPI.GetProductInfo(productInfoCallback);
		}
		
		
		// Back clicked
		public static void backClicked()
		{
				// Loads the scene named MainDemo; the purchase object survives because Create
				// marks it DontDestroyOnLoad.
				Application.LoadLevel("MainDemo");
		}
		
		
		// InApp object created
		public static void createdCallback(bool succeeded)
		{
				// Runs after Init finishes. Each interrupted purchase the store API reports is
				// passed to awardInterruptedPurchases with its ID.
				InAppPurchaseManager.MainInAppAPI.AwardInterruptedPurchases(awardInterruptedPurchases);
		}

		/// <summary>
		/// Grants the same rewards as buyAppCallback, branch for branch. The two must be changed
		/// together, or a normal purchase and an interrupted purchase of the same item will give
		/// different amounts.
		/// </summary>
		public static void awardInterruptedPurchases(string inAppID, bool succeeded)
		{
								// When succeeded is false, nothing is granted or saved.
								if (succeeded == true) {

						// Equals is called on the field rather than on inAppID, so a null inAppID
						// just returns false for every branch.
						if (item1.Equals (inAppID)) {
										// Money packs add to the shared total, save it, and then
										// refresh the store label. For example, a totalMoney of
										// 2000 plus item1 becomes 17000, and the label shows
										// 17000.
										Game.totalMoney += 15000;
										Game.SaveMoneyInGame ();
										// Without this check, accessing storeScreen would throw
										// whenever the reward lands while no main menu instance
										// exists.
										if (ScreenHandlerMainMenu.instance) {
												ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
										}
								} else if (item2.Equals (inAppID)) {
										Game.totalMoney += 40000;
										Game.SaveMoneyInGame ();
										if (ScreenHandlerMainMenu.instance) {
												ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
										}
								} else if (item3.Equals (inAppID)) {
										Game.totalMoney += 100000;
										Game.SaveMoneyInGame ();
										if (ScreenHandlerMainMenu.instance) {
												ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
										}
								} else if (item4.Equals (inAppID)) {
										Game.totalMoney += 300000;
										Game.SaveMoneyInGame ();
										if (ScreenHandlerMainMenu.instance) {
												ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
										}
								} else if (item5.Equals (inAppID)) {
										Game.totalMoney += 500000;
										Game.SaveMoneyInGame ();
										if (ScreenHandlerMainMenu.instance) {
												ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
										}
								} else if (item6.Equals (inAppID)) {
										Game.totalMoney += 5000000;
										Game.SaveMoneyInGame ();
										if (ScreenHandlerMainMenu.instance) {
												ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
										}
								} else if (item7.Equals (inAppID)) {
										// Car packs write premium data for slot 12 and reload the
										// garage's car properties. The lock button is dropped only
										// if car 12 is the one currently selected.
										Game.SaveCarData (12, Game.premiumCarString);
										if (GarageManager.instance) {
												GarageManager.instance.LoadCarProperties ();
										}
									//enable buying button
										if (ScreenHandlerMainMenu.instance) {
												if (Game.currentCarIndex == 12) {
														ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript> ().DisableLockButton ();
												}
										}
								} else if (item8.Equals (inAppID)) {
										Game.SaveCarData (13, Game.premiumCarString);
										if (GarageManager.instance) {
												GarageManager.instance.LoadCarProperties ();
										}
									//enable buying button
										if (ScreenHandlerMainMenu.instance) {
												if (Game.currentCarIndex == 13) {
														ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript> ().DisableLockButton ();
												}
										}
								} else if (item9.Equals (inAppID)) {

										// adsRemoved is stored as the int 1 and saved, and the ad
										// is hidden straight away.
										Game.adsRemoved = 1;
										Game.SaveRemoveAds ();
										Advertisements.visibilityChangeAd (false);
								} else if (item10.Equals (inAppID)) {
										// Star packs add 3, 8 or 15 to totalStars and save; no
										// screen label is refreshed for stars.
										Game.totalStars += 3;
										Game.SaveStarsInGame ();
									


								} else if (item11.Equals (inAppID)) {
										Game.totalStars += 8;
										Game.SaveStarsInGame ();
									


								} else if (item12.Equals (inAppID)) {
										Game.totalStars += 15;
										Game.SaveStarsInGame ();
									

								}
						}


		}



		public static void productInfoCallback(InAppPurchaseInfo[] priceInfos, bool succeeded)
		{
				if (succeeded)
				{
						foreach (InAppPurchaseInfo info in priceInfos)
						{
						}
				}
		}
		
		/// <summary>
		/// Handles the result of buyItem; the receipt argument is not read. The reward amounts are
		/// the same as in awardInterruptedPurchases.
		/// </summary>
		public static void buyAppCallback(string inAppID, string receipt, bool succeeded)
		{
				if (succeeded == true) {

						if (item1.Equals (inAppID)) {
								// The money amounts are item1 15000, item2 40000, item3 100000,
								// item4 300000, item5 500000 and item6 5000000.
								Game.totalMoney += 15000;
								Game.SaveMoneyInGame ();
								if (ScreenHandlerMainMenu.instance) {
										ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
								}
						} else if (item2.Equals (inAppID)) {
								Game.totalMoney += 40000;
								Game.SaveMoneyInGame ();
								if (ScreenHandlerMainMenu.instance) {
										ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
								}
						} else if (item3.Equals (inAppID)) {
								Game.totalMoney += 100000;
								Game.SaveMoneyInGame ();
								if (ScreenHandlerMainMenu.instance) {
										ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
								}
						} else if (item4.Equals (inAppID)) {
								Game.totalMoney += 300000;
								Game.SaveMoneyInGame ();
								if (ScreenHandlerMainMenu.instance) {
										ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
								}
						} else if (item5.Equals (inAppID)) {
								Game.totalMoney += 500000;
								Game.SaveMoneyInGame ();
								if (ScreenHandlerMainMenu.instance) {
										ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
								}
						} else if (item6.Equals (inAppID)) {
								Game.totalMoney += 5000000;
								Game.SaveMoneyInGame ();
								if (ScreenHandlerMainMenu.instance) {
										ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
								}
						} else if (item7.Equals (inAppID)) {
								// item7 and item8 map to car slots 12 and 13, and the
								// currentCarIndex check below must use the same slot number.
								Game.SaveCarData (12, Game.premiumCarString);
								if (GarageManager.instance) {
										GarageManager.instance.LoadCarProperties ();
								}
								//enable buying button
								if (ScreenHandlerMainMenu.instance) {
										if (Game.currentCarIndex == 12) {
												ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript> ().DisableLockButton ();
										}
								}
						} else if (item8.Equals (inAppID)) {
								Game.SaveCarData (13, Game.premiumCarString);
								if (GarageManager.instance) {
										GarageManager.instance.LoadCarProperties ();
								}
								//enable buying button
								if (ScreenHandlerMainMenu.instance) {
										if (Game.currentCarIndex == 13) {
												ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript> ().DisableLockButton ();
										}
								}
						} else if (item9.Equals (inAppID)) {

								Game.adsRemoved = 1;
								Game.SaveRemoveAds ();
								Advertisements.visibilityChangeAd (false);
						} else if (item10.Equals (inAppID)) {
								Game.totalStars += 3;
								Game.SaveStarsInGame ();



						} else if (item11.Equals (inAppID)) {
								Game.totalStars += 8;
								Game.SaveStarsInGame ();



						} else if (item12.Equals (inAppID)) {
								Game.totalStars += 15;
								Game.SaveStarsInGame ();


						}
				}
		}
		
		
		/// <summary>
		/// Only the non-consumable IDs item7, item8 and item9 are handled. A restored money or star
		/// pack ID matches no branch, so a restore never adds currency.
		/// </summary>
		public static void restoreAppsCallback(string inAppID, bool succeeded)
		{
				if (succeeded) {
						if (item7.Equals (inAppID)) {
								Game.SaveCarData (12, Game.premiumCarString);

								if (GarageManager.instance) {
										GarageManager.instance.LoadCarProperties ();
								}

								//enable buying button
								if (ScreenHandlerMainMenu.instance) {
										if (Game.currentCarIndex == 12) {
												ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript> ().DisableLockButton ();
										}
								}
						} else if (item8.Equals (inAppID)) {
								Game.SaveCarData (13, Game.premiumCarString);

								if (GarageManager.instance) {
										GarageManager.instance.LoadCarProperties ();
								}

								//enable buying button
								if (ScreenHandlerMainMenu.instance) {
										if (Game.currentCarIndex == 13) {
												ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript> ().DisableLockButton ();
										}
								}
						} else if (item9.Equals (inAppID)) {

								Game.adsRemoved = 1;
								Game.SaveRemoveAds ();
								Advertisements.visibilityChangeAd (false);
						}

						// This event is sent for every successful restore callback, including IDs
						// that matched no branch, but only when an analytics instance exists.
						if (AnalyticsDemo.instance != null) {
								AnalyticsDemo.instance.SendAnalyticsResult ("Restore_Purchase");
						}
						
				}
		}
}
