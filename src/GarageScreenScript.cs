/*
 * Runs the garage screen. It shows the selected car's health and speed on sliders, sells paints
 * and wheels for 500 each, sells stat upgrades for 1000 per step, unlocks cars by stars, cash or
 * store purchase, and gives one star per finished rewarded video. The active state of lockButton
 * serves as the "current car is locked" flag that most button handlers check first. Purchases take
 * two steps: a Btn handler stores the pending choice in fields and opens a prompt frame, and a
 * confirm method (ButtonUnlockCarFeature, BtnUpdateValues, UnlockCarFromGarage) takes the money
 * and saves. Per-car data is read from VelriNorCarSettings.instance.velriNorCars at
 * GameVariables.carSequenceIndex[car] minus one.
 */
using System;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GarageScreenScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no garage screen exists.
	/// </summary>
	public static GarageScreenScript instance;

	/// <summary>
	/// The left and right buttons are used for switching between cars.
	/// </summary>
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject playButton;
	bool isInit;

	// Sliders for displaying the health and speed apablities
	public Slider healthSlider;
	public Slider speedSlider;

	// Image holders for sliders. Used primarly for determining the min and max values 
	public RectTransform healthSliderMaxValue;
	/// <summary>
	/// UpdateSliders sets the anchored x of these markers to 160 times the max stat as a 0..1
	/// fraction. For example, a maxhealth of 80 places the marker at x = 128.
	/// </summary>
	public RectTransform speedSliderMaxValue;

	/// <summary>
	/// Health button upgrade.
	/// </summary>
	public GameObject healthButtonUpgrade;

	/// <summary>
	/// The upgrade button for improving the Gear Ratio value of the selected car.
	/// </summary>
	public GameObject speedButtonUpgrade;
    /// <summary>
    /// This image blocker for blocking garage screen button clicks while tutorial is play.
    /// </summary>
    public GameObject blockImage;
	/// <summary>
	/// The cash label is the money that the player have on the account.
	/// </summary>
	public Text cashLabel;

	/// <summary>
	/// The number of stars that the player have.
	/// </summary>
	public Text starLabel;
	public Button btnAddStars;

	/// <summary>
	/// The back button for closing the Garage Screen.
	/// </summary>
	public UIScaleEffect btnBack;
	
	/// <summary>
	/// The lock button.
	/// </summary>
	public GameObject lockButton;
	/// <summary>
	/// After a left or right switch, this is shown only when lockButton is inactive, so sharing is
	/// offered only for unlocked cars.
	/// </summary>
	public GameObject shareButton;

    [Header ("Frame holders")]
    /// <summary>
    /// The star frame which contains the name of the car and the lock button.
    /// </summary>
    public GarageFrameProperty starFrame;
    /// <summary>
    /// The cash frame which contains the name of the car and the lock button.
    /// </summary>
    public GarageFrameProperty cashFrame;
    /// <summary>
    /// The locked panel frame.
    /// </summary>
    public GarageFrameProperty lockedPanelFrame;
    /// <summary>
    /// The prompt purchase frame.
    /// </summary>
    public GarageFrameProperty promptPurchaseFrame;
    /// <summary>
    /// The prompt upgrade frame.
    /// </summary>
    public GarageFrameProperty promptUpgradeFrame;
    /// <summary>
    /// The prompt store frame.
    /// </summary>
    public GarageFrameProperty promptStoreFrame;
    /// <summary>
    /// The prompt unlock car frame.
    /// </summary>
    public GarageFrameProperty promptUnlockCarFrame;
    /// <summary>
    /// The get stars frame.
    /// </summary>
    public GarageFrameProperty getStarsFrame;
    /// <summary>
    /// The no video ads pop up.
    /// </summary>
    public GarageFrameProperty noVideoAdsPopUp;

	/// <summary>
	/// The tutorial coins frame.
	/// </summary>
	public GarageFrameProperty tutorialCoinsFrame;
	
	[Header ("Car Property")]
	public Material tyreMtl;
	
	/// <summary>
	/// Palette of the car on display, rebuilt by RefreshCarColor. Color button names index into it,
	/// so a name must be a valid index here.
	/// </summary>
	public Color[] carColor;
	/// <summary>
	/// Kind of purchase waiting on promptPurchaseFrame: 1 for paint, 2 for wheels.
	/// ButtonUnlockCarFeature reads it when the purchase is confirmed.
	/// </summary>
	int featurePart;
	int selectedWheel;
	int selectedPaint;
	/// <summary>
	/// Set by ProcessUpgrades to 1 for speed or 2 for health, and read by BtnUpdateValues after the
	/// upgrade prompt is confirmed.
	/// </summary>
	int upgradePart;
	/// <summary>
	/// Car index captured in OnEnable. OnBackButtonPressed restores it if the player leaves while a
	/// locked car is shown.
	/// </summary>
	int currentSelectedCar;
	int starsToUnlock;
	/// <summary>
	/// Both values are filled by EnableLockButton from the current car's settings. BtnUnlock and
	/// UnlockCarFromGarage rely on them, so EnableLockButton must have run for the shown car first.
	/// </summary>
	int moneyToPurchase;
    /// <summary>
    /// Cached delegates, so the same instance is passed to each subscribe, unsubscribe and callback
    /// assignment.
    /// </summary>
    static Action<CBLocation, int> handledidCompleteRewardedVideo;
    static Action<ShowResult> handleShowResult;
    /// <summary>
    /// Holds a delegate to HandledidCompleteRewardedVideo and is used only to remove that handler
    /// from the Chartboost event.
    /// </summary>
    static Action<CBLocation, int> handledidCompleteRewardedVideoRemoval;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		isInit = true;
		starLabel.text = Game.totalStars.ToString();
		RefreshCashLabel();
        lockedPanelFrame.DeactivateObject();
		// In the tutorial, the speed upgrade pulses, the health upgrade image cannot be clicked,
		// the coin grant frame opens and blockImage covers the other buttons. Outside the
		// tutorial, the back button's scale effect is turned off and its scale reset.
		if (Game.isGarageTutorial)
		{
			speedButtonUpgrade.GetComponent<UIScaleEffect>().enabled = true;
			healthButtonUpgrade.transform.Find("Img").GetComponent<Button>().interactable = false;
			tutorialCoinsFrame.ActivateObject();
            blockImage.SetActive(true);
		}else{
			btnBack.enabled= false;
			btnBack.transform.localScale = Vector3.one;
		}
        // Caches a rewarded video early, so hasRewardedVideo can already be true when
        // BtnAddStarsIntoInventory runs.
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
        GarageManager.instance.LoadCarProperties();
    }

	public void BtnSettingScreen()
	{
		Debug.Log("setting");
		AudioManager.instance.buttonClickSound.Play();
	}

	public void BtnStageSelectScreen()
	{
		// A locked car shows the message and stays in the garage. An unlocked car opens level
		// selection and saves its index. In both cases the Google Plus control is hidden when
		// ScoresDemo exists.
		if (lockButton.gameObject.activeSelf) {
			string lockedMessage = "Unlock the car first.";
			lockedPanelFrame.ActivateObject();
			lockedPanelFrame.SetTextValue(lockedMessage);
		}
		else {
			ScreenHandlerMainMenu.instance.EnableLevelSelectionScreen();
			CameraAnimate.instance.ResetCamera();
			CameraAnimate.instance.enabled = true;
			// Besides closing this screen and playing the click sound, OnBackButtonPressed
			// switches screens again according to Game.lastScreen.
			OnBackButtonPressed ();
			Game.SaveCarIndexValue(); 
		}

		if(ScoresDemo.singleton != null){
			ScoresDemo.singleton.GooglePlusVisibility(false);
		}
	}

	public void BtnPlayGame()
	{
		// The locked branch opens lockedPanelFrame without setting its text, so it shows whatever
		// text it held last.
		if (lockButton.gameObject.activeSelf) {
			lockedPanelFrame.ActivateObject();
		} else{
			Application.LoadLevel("Gameplay");
			Game.currentScreen = GameScreens.Menu;
		}
		AudioManager.instance.buttonClickSound.Play();
		Resources.UnloadUnusedAssets ();
	}

	public void OnBackButtonPressed()
	{
		// Only StageSelect and Menu lead to another screen. Any other lastScreen just deactivates
		// this object and plays the click.
		if (Game.lastScreen == GameScreens.StageSelect) {
			ScreenHandlerMainMenu.instance.EnableLevelSelectionScreen();
			CameraAnimate.instance.ResetCamera();
			Game.lastScreen = GameScreens.Garage;
		}
		else if (Game.lastScreen == GameScreens.Menu) {
			// Leaving while a locked car is shown reverts to the car that was selected when the
			// screen opened, and restores that car's saved color into GameVariables.gvCarColor.
			if (lockButton.activeSelf) {
				Game.currentCarIndex = currentSelectedCar;
                
				// carSequenceIndex is 1-based, so subtracting 1 gives the position in
				// velriNorCars.
				int adjustedCarIndex = GameVariables.carSequenceIndex [currentSelectedCar] - 1;
                
				VelriNorCarSettings.VelriNorCarSetting carSettings = VelriNorCarSettings.instance.velriNorCars [adjustedCarIndex];
				GameVariables.gvCarColor = carSettings.carColors [carSettings.currentColor];
				Game.SaveCarIndexValue ();
				GarageManager.instance.currentCarIndex = Game.currentCarIndex;
			} else {
				Game.SaveCarIndexValue ();
			}
			ScreenHandlerMainMenu.instance.EnableMainMenuScreen ();
			GarageManager.instance.GenerateCarOnPodium();
			CameraAnimate.instance.ResetCamera();
			Game.lastScreen = GameScreens.Garage;
		}
		gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play();
	}

	public void BtnLeftPressed()
	{
		GarageManager.instance.LeftButton();
        // lockButton is read after the switch call, so the share button follows the lock state of
        // the car now shown.
        var locked = lockButton.activeSelf;
        shareButton.SetActive(!locked);
	}

	public void BtnRightPressed()
	{
		GarageManager.instance.RightButton();
        var locked = lockButton.activeSelf;
        shareButton.SetActive(!locked);
    }

	void OnEnable()
	{
		// Hides the main menu, remembers the entering car for OnBackButtonPressed and refreshes
		// cash. It then selects the play button so keyboard or gamepad navigation starts there.
		ScreenHandlerMainMenu.instance.mainMenuScreen.SetActive(false);
		currentSelectedCar = Game.currentCarIndex;
        RefreshCashLabel();
		
		if(!Game.isGarageTutorial){
			btnBack.enabled= false;
			btnBack.transform.localScale = Vector3.one;
		}
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(playButton);
	}

	/// <summary>
	/// Button method for applying paint on car mesh.
	/// </summary>
	/// <param name="colorBtn">This will be a gameObject and not a name.</param>
	public void BtnApplyPaintJob(GameObject colorBtn)
	{
		// Int32.Parse throws FormatException on a non-numeric button name, so each paint button's
		// name must be its color index.
		int tempColorID = Int32.Parse(colorBtn.name);

		// An unlocked car is required first. A paint that is not yet owned costs 500, which is
		// stored in featurePart and selectedPaint until the purchase prompt is confirmed.
		if(lockButton.gameObject.activeSelf){
			string lockedMessage = "Unlock the car first.";
			lockedPanelFrame.ActivateObject();
			lockedPanelFrame.SetTextValue(lockedMessage);
			return;
		}
		else if (GarageCarProperty.instance.paintLockedID[tempColorID] == 1) {
			if (Game.totalMoney < 500f) {
				string noCashMessage = "You need 500$ to unlock this. Get more cash?";
				promptStoreFrame.ActivateObject ();
				promptStoreFrame.SetTextValue (noCashMessage);
				// The early returns skip the click sound at the end of the method.
				return;
			} else {
				promptPurchaseFrame.ActivateObject ();
				promptPurchaseFrame.SetTextValue ("Apply paint for 500$?");
				featurePart = 1;
				selectedPaint = tempColorID;
			}
		} else {
			SetPaintOnCar(tempColorID);
		}
		AudioManager.instance.buttonClickSound.Play();
	}

	/// <summary>
	/// Applies the color to the car, stores it as the car's currentColor and saves it. The car is
	/// found through Game.currentCarIndex.
	/// </summary>
	void SetPaintOnCar(int colorID)
	{
		GarageManager.instance.ChangeCarPaint(carColor[colorID]);
		int adjustedCarIndex = GameVariables.carSequenceIndex[Game.currentCarIndex] - 1;
		VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex].currentColor = colorID;
		GarageCarProperty.instance.SaveCurrentColorValue(colorID);

		if(AnalyticsDemo.instance != null){
			AnalyticsDemo.instance.SendAnalyticsResult("Paint");
		}
	}

	void SetWheelsOnCar(int wheelID)
	{
		// Converts a wheel index to an offset in steps of 100/1024. For example, wheelID 3 gives
		// 300/1024 ≈ 0.293. The same value is stored on the car settings and saved.
		float wheelOffset = (((float)wheelID)*100)/1024f;

		GarageManager.instance.ChangeCarTyres(wheelOffset);
		int adjustedCarIndex = GameVariables.carSequenceIndex[Game.currentCarIndex] - 1;
		VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex].alloyWheelOffset = wheelOffset;
		GarageCarProperty.instance.SaveCurrentWheelValue(wheelOffset);
		
		if(AnalyticsDemo.instance != null){
			AnalyticsDemo.instance.SendAnalyticsResult("Wheel");
		}
	}


	public void BtnSwitchTyres(GameObject tyreBtn)
	{
		// Mirrors BtnApplyPaintJob, using wheelsLockedID and featurePart 2 instead of paint data.
		int tempWheelID = Int32.Parse(tyreBtn.name);
		if(lockButton.gameObject.activeSelf){
			string lockedMessage = "Unlock the car first.";
			lockedPanelFrame.ActivateObject();
			lockedPanelFrame.SetTextValue(lockedMessage);
			return;
		}
		else if (GarageCarProperty.instance.wheelsLockedID[tempWheelID] == 1) {
			if (Game.totalMoney < 500f) {
				string noCashMessage = "You need 500$ to unlock this. Get more cash?";
				promptStoreFrame.ActivateObject ();
				promptStoreFrame.SetTextValue (noCashMessage);
				return;
			} else {
				promptPurchaseFrame.ActivateObject ();
				promptPurchaseFrame.SetTextValue ("Apply Wheels for 500$?");
				featurePart = 2;
				selectedWheel = tempWheelID;
			}
		} else {
			SetWheelsOnCar(tempWheelID);
		}
		AudioManager.instance.buttonClickSound.Play();
	}


	public void ButtonUnlockCarFeature()
	{
		// featurePart 1 means a paint purchase is pending. Any other value is treated as a wheel
		// purchase.
		if (featurePart == 1) { // Apply Color
			// Only the paint branch checks money again here. Each branch clears the lock flag,
			// saves, reloads the car properties, refreshes that button row for
			// Game.currentCarIndex, closes the prompt and then applies the item.
			if (500 <= Game.totalMoney) {
				Game.totalMoney = Game.totalMoney - 500;
				RefreshMoneyText ();
				GarageCarProperty.instance.paintLockedID [selectedPaint] = 0;
				GarageCarProperty.instance.SaveCarData ();
				GarageManager.instance.LoadCarProperties ();
				ButtonLockHandlerPaint.instance.RefreshPaintButtons (Game.currentCarIndex);
				promptPurchaseFrame.DeactivateObject ();
				SetPaintOnCar (selectedPaint);
			}
		} else {
			Game.totalMoney = Game.totalMoney - 500;
			RefreshMoneyText();
			GarageCarProperty.instance.wheelsLockedID[selectedWheel] = 0;
			GarageCarProperty.instance.SaveCarData();
			GarageManager.instance.LoadCarProperties();
			ButtonLockHandlerAlloys.instance.RefreshAlloyButtons(Game.currentCarIndex);
			promptPurchaseFrame.DeactivateObject();
			SetWheelsOnCar(selectedWheel);
		}
        // Any confirmed paint or wheel purchase clears the garage alert, and SaveGameSettings then
        // stores the settings.
        if (Game.showGarageAlert)
        {
            Game.showGarageAlert = false;
        }
        Game.SaveGameSettings();
        AudioManager.instance.buttonClickSound.Play();
    }

	internal void RefreshCarProperties(int carID)
	{
		RefreshCarColor(carID);
	}

	internal void RefreshCarColor(int carID)
	{
        // Rebuilds carColor as an element-wise copy of the car's palette, so color button IDs
        // index the same colors. It then publishes the current color and wheel offset through
        // GameVariables before the sliders are updated.
        int adjustedCarIndex = GameVariables.carSequenceIndex[carID] - 1;
		VelriNorCarSettings.VelriNorCarSetting carSettings = VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex];
		int colorCount = carSettings.carColors.Length;
		carColor = null;
		carColor = new Color[colorCount];
		for (int i = 0; i < colorCount; i++) 
		{
			carColor [i] = carSettings.carColors [i];
		}
		
		GameVariables.gvCarColor = carColor [carSettings.currentColor];
		GameVariables.gvWheelOffset = carSettings.alloyWheelOffset;
		
		UpdateSliders(carSettings);
	}
    /// <summary>
    /// Updates the sliders.
    /// </summary>
    /// <param name="carObject">Car object from VelriNorCarSettings: 
    /// This object has all the values of the car which are editable in the inspector.
    /// Data is also stored in it for the selected car.</param>
	void UpdateSliders(VelriNorCarSettings.VelriNorCarSetting carObject)
	{
		healthSlider.value = carObject.currentHealth;
		healthSliderMaxValue.anchoredPosition = new Vector2(160 * ConvertMaxHealthValue(carObject.maxhealth), 0);
		
		speedSlider.value = TranslatedValueForSpeed(carObject.currentGearRatio);
		speedSliderMaxValue.anchoredPosition = new Vector2(160 * TranslatedValueForSpeed(carObject.maxGearRatio), 0);

		// ConvertMaxHealthValue(max) * 100 gives back maxhealth, so the test is simply health >=
		// maxhealth.
		bool healthAtMax = healthSlider.value >= ConvertMaxHealthValue(carObject.maxhealth) * 100;
		// Both speed values are rounded to hundredths before comparing. This absorbs float drift
		// from repeated 0.1 steps. For example, 2.4 minus nine steps of 0.1 can land at 1.5000001,
		// giving 49.999997, which rounds to 50 and matches a max of 1.5 (also 50).
		int speedValue = (int)Mathf.Round(speedSlider.value * 100);
		int maxSpeedValue = (int)Mathf.Round(TranslatedValueForSpeed(carObject.maxGearRatio) * 100);
		bool speedAtMax = speedValue >= maxSpeedValue;
		healthButtonUpgrade.SetActive(!healthAtMax);
		speedButtonUpgrade.SetActive(!speedAtMax);
	}

	public void BtnUpgradeSpeed()
	{
		if(lockButton.gameObject.activeSelf){
			string lockedMessage = "Unlock the car first.";
			lockedPanelFrame.ActivateObject();
			lockedPanelFrame.SetTextValue(lockedMessage);
		}
		else{
			// 1 selects the speed upgrade, and BtnUpgradeHealth passes 2 for health.
			ProcessUpgrades(1);
		}
		AudioManager.instance.buttonClickSound.Play();
	}

	public void BtnUpgradeHealth()
	{
		if(lockButton.gameObject.activeSelf){
			string lockedMessage = "Unlock the car first.";
			lockedPanelFrame.ActivateObject();
			lockedPanelFrame.SetTextValue(lockedMessage);
		}
		else{
			ProcessUpgrades(2);
		}
		AudioManager.instance.buttonClickSound.Play();
	}

	void ProcessUpgrades(int upgradeID)
	{
		// Records which stat is pending. If at least 1000 is available it opens the upgrade
		// prompt; otherwise it offers the store. No money is taken here.
		upgradePart = upgradeID;
        int carID = GarageManager.instance.currentCarIndex;
        int adjustedCarIndex = GameVariables.carSequenceIndex [carID] - 1;
		VelriNorCarSettings.VelriNorCarSetting carSettings = VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex];

		if (Game.totalMoney < 1000f) {
			string noCashMessage = "You don't have enough cash. Get more cash?";
			promptStoreFrame.ActivateObject();
			promptStoreFrame.SetTextValue(noCashMessage);
		}
		else{
			promptUpgradeFrame.ActivateObject();
		}
	}

	public void BtnUpdateValues()
	{
		// Each confirmed upgrade moves the tutorial forward before the stat changes.
		if(Game.isGarageTutorial){
			TutorialGarage();
		}
		float factorToUpgrade = 0;
		float stats = 0;
		float maxValue = 0;
        int carID = GarageManager.instance.currentCarIndex;
        int adjustedCarIndex = GameVariables.carSequenceIndex [carID] - 1;
		VelriNorCarSettings.VelriNorCarSetting carSettings = VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex];

		if (upgradePart == 1) {
			factorToUpgrade = 0.1f;
			stats = carSettings.currentGearRatio;
			maxValue = carSettings.maxGearRatio;
			// Speed improves by lowering the gear ratio 0.1 at a time while it is still above
			// maxGearRatio. The check uses the value before the step, so 1.55 with a max of 1.5
			// becomes 1.45.
			if(stats > maxValue)
			{
				Game.totalMoney = Game.totalMoney - 1000;
				RefreshMoneyText();
				stats = stats - factorToUpgrade;
				carSettings.currentGearRatio = stats;
				GarageCarProperty.instance.SetGearRatioValue(stats);
				UpdateSliders(carSettings);
				
				if(AnalyticsDemo.instance != null){
					AnalyticsDemo.instance.SendAnalyticsResult("Speed_Upgrade");
				}
                if (Game.showGarageAlert)
                {
                    Game.showGarageAlert = false;
                }
            }
		} else {
			factorToUpgrade = 5f;
			stats = carSettings.currentHealth;
			maxValue = carSettings.maxhealth;
			// Health rises by 5 while it is below maxhealth. The check uses the value before the
			// step, so 78 with a max of 80 becomes 83.
			if(stats < maxValue)
			{
				Game.totalMoney = Game.totalMoney - 1000;
				RefreshMoneyText();
				stats = stats + factorToUpgrade;
				carSettings.currentHealth = stats;
				GarageCarProperty.instance.SetHealthValue(stats);
				UpdateSliders(carSettings);
				
				if(AnalyticsDemo.instance != null){
					AnalyticsDemo.instance.SendAnalyticsResult("Health_Upgrade");
				}
                if (Game.showGarageAlert)
                {
                    Game.showGarageAlert = false;
                }
            }
		}
		// The prompt closes and settings are saved even when the stat was already at its limit and
		// nothing was charged.
		promptUpgradeFrame.DeactivateObject();
        Game.SaveGameSettings();
        AudioManager.instance.buttonClickSound.Play();
    }

	public void BtnUnlock()
	{
		// The star frame being active means more stars are needed. The cash frame means the car
		// can be bought. With neither active, only the click sound plays.
		if (starFrame.gameObject.activeSelf) {
			string noStarsMessage = string.Format ("This car will be available after {0} stars.", starsToUnlock);
			lockedPanelFrame.ActivateObject();
			lockedPanelFrame.SetTextValue(noStarsMessage);
		} else {
			if (cashFrame.gameObject.activeSelf) {
				// Indices 12 and up go to the in-app store instead of the cash prompt. The early
				// returns skip the click sound.
				if(Game.currentCarIndex >= 12){
					PurchaseCarFromStore();
					return;
				}else if (moneyToPurchase <= Game.totalMoney) {
					promptUnlockCarFrame.ActivateObject();
					promptUnlockCarFrame.SetTextValue (string.Format ("Do you want to purchase this car for {0}?", moneyToPurchase));
					return;
				} else {
					string noCashMessage = "You don't have enough cash. Get more cash?";
					promptStoreFrame.ActivateObject ();
					promptStoreFrame.SetTextValue (noCashMessage);
				}
			}
		}
		AudioManager.instance.buttonClickSound.Play();
	}

	public void UnlockCarFromGarage()
	{
		// Confirms the purchase of the car. It marks the car unlocked, deducts moneyToPurchase and
		// saves the money. It also hides the lock icon and frames, reports the car name when
		// analytics exist, and counts the purchase.
		Game.SaveCarData(Game.currentCarIndex, Game.unlockedCarString);
		GarageManager.instance.LoadCarProperties();
		Game.totalMoney = Game.totalMoney - moneyToPurchase;
		RefreshMoneyText();
		DisableLockButton();
		promptUnlockCarFrame.DeactivateObject();
		Game.SaveMoneyInGame();
        int carID = GarageManager.instance.currentCarIndex;
        int adjustedCarIndex = GameVariables.carSequenceIndex[carID] - 1;
        VelriNorCarSettings.VelriNorCarSetting carSettings = VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex];
		if(AnalyticsDemo.instance != null){
            AnalyticsDemo.instance.CarUnlockAnalytic(carSettings.carName);
		}
        if (Game.showGarageAlert)
        {
            // With the alert pending and carID below 11, minUpgradeCash becomes the price of the
            // next car in sequence. For example, buying car 4 stores the price of car 5.
            if(carID < 11)
            {
                int nextCar = carID + 1;
                int nextCarAdjustedIndex = GameVariables.carSequenceIndex[nextCar] - 1;
                VelriNorCarSettings.VelriNorCarSetting nextCarSettings = VelriNorCarSettings.instance.velriNorCars[nextCarAdjustedIndex];
                Game.minUpgradeCash = nextCarSettings.moneyToPurchase;
            }
            Game.showGarageAlert = false;
        }
		Game.carPurchaseCount++;
	}

	internal void RefreshMoneyText()
	{
		cashLabel.text = Game.totalMoney.ToString();
    }
	
	internal void DisableLockButton()
	{
        // Hiding lockButton is what marks the car as unlocked for every other handler here.
        lockButton.gameObject.SetActive(false);
        cashFrame.DeactivateObject();
        starFrame.DeactivateObject();
    }

	internal void EnableLockButton()
	{
        lockButton.gameObject.SetActive(true);

        int adjustedCarIndex = GameVariables.carSequenceIndex [GarageManager.instance.currentCarIndex] - 1;
		VelriNorCarSettings.VelriNorCarSetting carSettings = VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex];

        // Caches the unlock requirements used later by BtnUnlock and UnlockCarFromGarage.
        starsToUnlock = carSettings.starToUnlock;
        moneyToPurchase = carSettings.moneyToPurchase;

        // Both frames are cleared first, so afterwards only the one chosen below is active.
        starFrame.DeactivateObject();
        cashFrame.DeactivateObject();

        if (Game.totalStars >= starsToUnlock)
        {
            starFrame.DeactivateObject();
            cashFrame.ActivateObject();
            cashFrame.SetTextValue(moneyToPurchase.ToString());
        }
        else
        {
            starFrame.ActivateObject();
            cashFrame.DeactivateObject();
            starFrame.SetTextValue(starsToUnlock.ToString());
        }
        // A negative star requirement always ends with the cash frame labelled "BUY". Because
        // totalStars >= -1 already chose the cash frame, this only replaces the price text.
        if(starsToUnlock < 0){
			starFrame.DeactivateObject();
			cashFrame.ActivateObject();
			cashFrame.SetTextValue("BUY");
		}
	}

	/// <summary>
	/// For bottom panel buttons
	/// </summary>
	public void BtnEnableStoreScreen()
	{
		ScreenHandlerMainMenu.instance.EnableStoreScreen();
		AudioManager.instance.buttonClickSound.Play();
	}

	/// <summary>
	/// For bottom panel buttons
	/// </summary>
	public void BtnEnableGetStarsFrame()
	{
		getStarsFrame.ActivateObject();
		AudioManager.instance.buttonClickSound.Play();
	}

	public void BtnAddStarsIntoInventory()
	{
		AudioManager.instance.buttonClickSound.Play();
		
        // Chartboost is tried first, Unity Ads second, and otherwise a no-video popup appears. The
        // analytics event is sent in all three cases.
        if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
        {
            if (handledidCompleteRewardedVideo == null)
            {
                handledidCompleteRewardedVideo = HandledidCompleteRewardedVideo;
            }
            // Subscribes just before each show, once: the completion handler unsubscribes itself, and
            // removing it first drops the one left by a video closed before completing.
            Chartboost.didCompleteRewardedVideo -= handledidCompleteRewardedVideo;
            Chartboost.didCompleteRewardedVideo += handledidCompleteRewardedVideo;

            Chartboost.showRewardedVideo(CBLocation.HomeScreen);
        }
        else if (VelrinorUnityAds.isReady(VelrinorUnityAds.ZoneRewardString))
        {
            ShowOptions options = new ShowOptions();
            if (handleShowResult == null)
            {
                handleShowResult = HandleShowResult;
            }
            // The callback is static because the ad result can arrive when this instance is not at
            // hand. It reaches the screen through ScreenHandlerMainMenu.
            options.resultCallback = handleShowResult;
            VelrinorUnityAds.ShowAds(VelrinorUnityAds.ZoneRewardString, options);
        }
        else
        {
            noVideoAdsPopUp.ActivateObject();
        }
		if(AnalyticsDemo.instance != null){
			AnalyticsDemo.instance.SendAnalyticsResult("Watch_Video_Ad");
		}
    }

    public static void HandleShowResult(ShowResult result)
    {
        // Only Finished grants a star, saved together with the video ad count. Skipped and Failed
        // only log.
        switch (result)
        {
            case ShowResult.Finished:
                Game.totalStars++;
                Game.SaveStarsInGame();
                Game.videoAdsCount++;
                Game.SaveVideoAdsCount();
                if (ScreenHandlerMainMenu.instance != null)
                {
                    ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript>().CallbackStarsAdded();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public static void HandledidCompleteRewardedVideo(CBLocation location, int reward)
    {
        // The reward argument is ignored, so each completed video grants exactly one star.
        Game.totalStars++;
        Game.SaveStarsInGame();
        Game.videoAdsCount++;
        Game.SaveVideoAdsCount();
        if (ScreenHandlerMainMenu.instance != null)
        {
            ScreenHandlerMainMenu.instance.garageScreen.GetComponent<GarageScreenScript>().CallbackStarsAdded();
        }
        if (handledidCompleteRewardedVideoRemoval == null)
        {
            handledidCompleteRewardedVideoRemoval = HandledidCompleteRewardedVideo;
        }
        // Removes itself, so the next BtnAddStarsIntoInventory subscribes again and a video cannot
        // reward twice through a stacked handler.
        Chartboost.didCompleteRewardedVideo -= handledidCompleteRewardedVideoRemoval;
    }

	void CallbackStarsAdded()
	{
		// Updates the star label and reloads the car properties after the new star total has been
		// saved.
		RefreshStarLabel();
		if(GarageManager.instance){
			GarageManager.instance.LoadCarProperties();
		}
	}

	void RefreshCashLabel()
	{
		cashLabel.text = Game.totalMoney.ToString();
	}

	void RefreshStarLabel()
	{
		starLabel.text = Game.totalStars.ToString();
	}

	float TranslatedValueForSpeed(float mValue)
	{
		// Maps a gear ratio to the 0..1 bar, where 3 gives 0 and 0 gives 1. For example, 1.5 gives
		// 0.5 and 2.4 gives 0.2.
		return 1f - mValue / 3f;
	}
	
	float ConvertMaxHealthValue(float mValue)
	{
		// Scales health to a fraction. For example, 80 gives 0.8.
		return mValue / 100f;
	}

	void OnDestroy()
	{
		instance = null;
	}

	void PurchaseCarFromStore()
	{
		int selectedCar = Game.currentCarIndex;
		if(selectedCar == 12){
			// Car 12 buys item7 and car 13 buys item8. Any other index starts no purchase.
			Purchaser.singleton.BuyAction(Purchaser.item7);
		}
		else if(selectedCar == 13){
			Purchaser.singleton.BuyAction(Purchaser.item8);
		}
	}

	public void BtnRestore()
	{
		AudioManager.instance.buttonClickSound.Play();
		IAPDemo.restoreClicked();
	}

	void PurchaseCarCallback()
	{
		// Applies the same unlock steps as a confirmed cash purchase.
		UnlockCarFromGarage();
	}
	
	public void TutorialADDCoins()
	{
        // The 3000 granted covers three 1000 upgrades and is saved at once.
        Game.totalMoney += 3000;
        Game.SaveMoneyInGame();
        RefreshMoneyText();
        tutorialCoinsFrame.DeactivateObject();
    }

	void TutorialGarage()
	{
		// A step count of 2 moves the highlight and clickability from speed to health. A count of
		// 3 ends the tutorial, unlocks both buttons, removes blockImage and restores the back
		// button's scale effect.
		Game.garageTutorialSteps++;
		if(Game.garageTutorialSteps == 2)
		{
			speedButtonUpgrade.GetComponent<UIScaleEffect>().enabled = false;
			healthButtonUpgrade.GetComponent<UIScaleEffect>().enabled = true;
			speedButtonUpgrade.transform.Find("Img").GetComponent<Button>().interactable = false;
			healthButtonUpgrade.transform.Find("Img").GetComponent<Button>().interactable = true;
			healthButtonUpgrade.transform.localScale = Vector3.one;
			speedButtonUpgrade.transform.localScale = Vector3.one;
		}else if(Game.garageTutorialSteps == 3){
			//last step
            Game.isGarageTutorial = false;
            speedButtonUpgrade.GetComponent<UIScaleEffect>().enabled = false;
            healthButtonUpgrade.GetComponent<UIScaleEffect>().enabled = false;
			speedButtonUpgrade.transform.Find("Img").GetComponent<Button>().interactable = true;
			healthButtonUpgrade.transform.Find("Img").GetComponent<Button>().interactable = true;
			healthButtonUpgrade.transform.localScale = Vector3.one;
			speedButtonUpgrade.transform.localScale = Vector3.one;
            blockImage.SetActive(false);
            btnBack.enabled= true;
		}
	}

    public void BtnShareGame()
    {
        SocialDemo.shareGameText();
    }
}
