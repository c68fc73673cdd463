using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


/// <summary>
/// Unity IAP listener. The controller references are static, so every instance shares one
/// initialized connection.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
	
	private static IStoreController m_StoreController; 
	private static IExtensionProvider m_StoreExtensionProvider; // Extension providers per store
	
	// Product identifiers for all products capable of being purchased: 
	public static string kProductIDConsumable =  "consumable";   
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription =  "subscription"; 
	
	/// <summary>
	/// Must match IAPDemo's IDs and the store listings. ProcessPurchase compares them ordinally.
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
	
	
	// Used on google play store on Android
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 
	
	

	public static Purchaser singleton;

	
	void Start ()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}
	
	public static Purchaser Create()
	{
		// Check for singleton
		if (singleton == null || m_StoreController == null)
		{
			GameObject gameObject = new GameObject();
			singleton = gameObject.AddComponent<Purchaser>();
			singleton.name = "IAPDemo";
			
			DontDestroyOnLoad(singleton);
		}
		
		// Return the singleton
		return singleton;
	}
	
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		//Add products 
		builder.AddProduct(item1, ProductType.Consumable); 
		builder.AddProduct(item2, ProductType.Consumable); 
		builder.AddProduct(item3, ProductType.Consumable); 
		builder.AddProduct(item4, ProductType.Consumable); 
		builder.AddProduct(item5, ProductType.Consumable); 
		builder.AddProduct(item6, ProductType.Consumable); 
		builder.AddProduct(item7, ProductType.NonConsumable); 
		builder.AddProduct(item8, ProductType.NonConsumable); 
		builder.AddProduct(item9, ProductType.NonConsumable); 
		builder.AddProduct(item10, ProductType.Consumable); 
		builder.AddProduct(item11, ProductType.Consumable); 
		builder.AddProduct(item12, ProductType.Consumable); 
		builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable); 


		// IMPORTANT!! Kick off the async operation pass in self which in turns calls OnInitialized
		UnityPurchasing.Initialize(this, builder);
	}

	
	/// <summary>
	/// Both references are set together in OnInitialized, so either alone means setup has not
	/// finished.
	/// </summary>
	private bool IsInitialized ()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	
	public void BuyAction(string item)
	{

		BuyProductID(item);
	}
	
	public void BuySubscription() 
	{
		BuyProductID(kProductIDSubscription);
	}
	
	
	void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing system's products collection: If the product does exist, and is currently available for purchase:
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// Buy product
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	
	
	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
				apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
	
	
	//  
	// --- IStoreListener
	//
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}
	
	
	/// <summary>
	/// Both references stay null after this, so a later Create call builds another object and
	/// retries.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	

		
	/// <summary>
	/// Called for each new purchase and each restored one. Returning Complete tells the store the
	/// purchase is finished and will not be delivered again, so the reward must be stored first.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// IDs matching no branch, such as kProductIDNonConsumable, grant nothing but are still
		// reported Complete.
		string item = args.purchasedProduct.definition.id;

		if (item1.Equals (item)) {

			Game.totalMoney += 15000;
			Game.SaveMoneyInGame ();
			if (ScreenHandlerMainMenu.instance) {
				ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
			}
		} else if (item2.Equals (item)) {
			Game.totalMoney += 40000;
			Game.SaveMoneyInGame ();
			if (ScreenHandlerMainMenu.instance) {
				ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
			}
		} else if (item3.Equals (item)) {
			Game.totalMoney += 100000;
			Game.SaveMoneyInGame ();
			if (ScreenHandlerMainMenu.instance) {
				ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
			}
		} else if (item4.Equals (item)) {
			Game.totalMoney += 300000;
			Game.SaveMoneyInGame ();
			if (ScreenHandlerMainMenu.instance) {
				ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
			}
		} else if (item5.Equals (item)) {
			Game.totalMoney += 500000;
			Game.SaveMoneyInGame ();
			if (ScreenHandlerMainMenu.instance) {
				ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
			}
		} else if (item6.Equals (item)) {
			Game.totalMoney += 5000000;
			Game.SaveMoneyInGame ();
			if (ScreenHandlerMainMenu.instance) {
				ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript> ().moneyLabel.text = Game.totalMoney.ToString ();
			}
		} else if (item7.Equals (item)) {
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
		} else if (item8.Equals (item)) {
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
		} else if (item9.Equals (item)) {
			
			Game.adsRemoved = 1;
			Game.SaveRemoveAds ();
			Advertisements.visibilityChangeAd (false);
		}else if (item10.Equals (item)) {
			Game.totalStars += 3;
			Game.SaveStarsInGame();
		}else if (item11.Equals (item)) {
			Game.totalStars += 8;
			Game.SaveStarsInGame();
		}else if (item12.Equals (item)) {
			Game.totalStars += 15;
			Game.SaveStarsInGame();
		}
		// Writes pending PlayerPrefs changes to disk before Complete is returned. A crash after
		// this point then keeps the credit the store will not resend.
		PlayerPrefs.Save ();
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing this reason with the user.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
