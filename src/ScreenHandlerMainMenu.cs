/*
 * Owns the menu scene's screen objects and switches between them, recording the previous and
 * current screen in Game.lastScreen and Game.currentScreen and setting CameraAnimate to a state
 * per screen (0 menu, 1 stage select, 2 garage). Start reopens the garage or stage picker when
 * Game.currentScreen names one. Update maps Escape to the topmost open layer: a popup on the
 * active screen closes first, otherwise that screen's back handler runs, and on the main menu the
 * quit prompt toggles. A camera-finish event, subscribed while enabled, hands garage arrival over
 * to the podium rotator.
 */
using UnityEngine;

public class ScreenHandlerMainMenu : MonoBehaviour
{
	public static ScreenHandlerMainMenu instance;

	public GameObject mainMenuScreen;
	public GameObject levelSelectScreen;
	public GameObject garageScreen;
	public GameObject loadingScreen;
	public GameObject leaderboardScreen;
	public GameObject settingsScreen;
	public GameObject storeScreen;
	public GameObject quitGameScreen;
	public GameObject reviewGameScreen;
	private int lastTargetID = 0;

	void Awake ()
	{
		instance = this;

		Game.LoadGameSettings ();
		// When loginFunctionCalled is true, the loading screen is hidden at once and Start also
		// begins the menu music.
		if (ScoresDemo.loginFunctionCalled == true)  
		{
			loadingScreen.SetActive (false);
		}
	}

	void Start ()
	{
		// Unity ignores targetFrameRate while vSync is on, so vSync is turned off before the 60
		// fps cap is set.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		if (Game.currentScreen == GameScreens.Garage)
		{
			EnableGarageScreen ();
			mainMenuScreen.SetActive (false);
			// lastScreen is set to Menu after the Enable call overwrote it, so backing out of the
			// reopened screen leads to the main menu.
			Game.lastScreen = GameScreens.Menu;
			CameraAnimate.instance.SetState (2);
		}

		if (Game.currentScreen == GameScreens.StageSelect)
		{
			EnableLevelSelectionScreen ();
			mainMenuScreen.SetActive (false);
			Game.lastScreen = GameScreens.Menu;
		}

		if (AudioManager.instance != null)
		{
			AudioManager.instance.UnmuteMuteGamePlay ();
			if(ScoresDemo.loginFunctionCalled == true)
				AudioManager.instance.PlayMainMenuSTK ();
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			// Branches are checked in this order, so if several screens are active only the first
			// one listed handles the key.
			if (levelSelectScreen.activeSelf)
			{
				LevelSelectionScript.instance.OnBackButtonPressed ();
			}
			else if (settingsScreen.activeSelf)
			{
				SettingsScreen.instance.OnBackButtonPressed ();
			}

			else if (storeScreen.activeSelf)
			{
				// Each open popup is closed and the method returns, so one Escape press removes
				// one layer before the screen itself goes back.
				if( StoreScreenScript.instance.noVideoAdsPopUp.gameObject.activeSelf )
				{
					StoreScreenScript.instance.noVideoAdsPopUp.gameObject.SetActive(false);
					return;
				}
				StoreScreenScript.instance.OnBackButtonPressed ();
			}

			else if (garageScreen.activeSelf)
			{
				if( GarageScreenScript.instance.lockedPanelFrame.gameObject.activeSelf )
				{
					GarageScreenScript.instance.lockedPanelFrame.gameObject.SetActive(false);
					return;
				}
				
				if( GarageScreenScript.instance.promptPurchaseFrame.gameObject.activeSelf )
				{
					GarageScreenScript.instance.promptPurchaseFrame.gameObject.SetActive(false);
					return;
				}

				if( GarageScreenScript.instance.promptUpgradeFrame.gameObject.activeSelf )
				{
					GarageScreenScript.instance.promptUpgradeFrame.gameObject.SetActive(false);
					return;
				}

				if( GarageScreenScript.instance.promptUnlockCarFrame.gameObject.activeSelf )
				{
					GarageScreenScript.instance.promptUnlockCarFrame.gameObject.SetActive(false);
					return;
				}

				if( GarageScreenScript.instance.promptStoreFrame.gameObject.activeSelf )
				{
					GarageScreenScript.instance.promptStoreFrame.gameObject.SetActive(false);
					return;
				}
				if( GarageScreenScript.instance.getStarsFrame.gameObject.activeSelf )
				{
					GarageScreenScript.instance.getStarsFrame.gameObject.SetActive(false);
					return;
				}
				
				if( GarageScreenScript.instance.noVideoAdsPopUp.gameObject.activeSelf )
				{
					GarageScreenScript.instance.noVideoAdsPopUp.gameObject.SetActive(false);
					return;
				}

				
			GarageScreenScript.instance.OnBackButtonPressed ();
			}

			else if (leaderboardScreen.activeSelf)
			{
				if( leaderboardScreen.GetComponent<LeaderboardScreen>().editScreen.gameObject.activeSelf ) 
				{
					leaderboardScreen.GetComponent<LeaderboardScreen>().editScreen.gameObject.SetActive(false);
					return;
				}
				
				leaderboardScreen.GetComponent<LeaderboardScreen>().OnBackButtonPressed ();
			}



			else if (mainMenuScreen.activeSelf)
			{
				//Quit Screen functionality

				if( quitGameScreen.activeSelf )
				{
					// Escape closes the quit or review prompt if one is open, and only with
					// neither open does it show the quit prompt.
					quitGameScreen.SetActive( false );
				}

				else if(reviewGameScreen.activeSelf)
				{
					reviewGameScreen.SetActive(false);
				}

				else
				{
					quitGameScreen.SetActive( true );
				}
			}
		}
	}

	internal void EnableMainMenuScreen ()
	{
		// lastScreen has to be read before currentScreen is overwritten, or both would end up
		// Menu.
		Game.lastScreen = Game.currentScreen;
		mainMenuScreen.SetActive (true);
		Game.currentScreen = GameScreens.Menu;
		CameraAnimate.instance.SetState (0);
		// Returns UI focus to the event system's first selected object for keyboard or controller
		// navigation.
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(UnityEngine.EventSystems.EventSystem.current.firstSelectedGameObject);
	}

	internal void EnableGarageScreen ()
	{
		Game.lastScreen = Game.currentScreen;
		garageScreen.SetActive (true);
		Game.currentScreen = GameScreens.Garage;
		CameraAnimate.instance.SetState (2);
	}

	internal void EnableLevelSelectionScreen ()
	{
		Game.lastScreen = Game.currentScreen;
		levelSelectScreen.SetActive (true);
		Game.currentScreen = GameScreens.StageSelect;
		CameraAnimate.instance.SetState (1);
	}

	internal void EnableLoadingScreen ()
	{
		if (loadingScreen != null) 
		{
			loadingScreen.SetActive (true);

		}
		
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
		string chosenHint = GameVariables.loadingHints [UnityEngine.Random.Range(0, GameVariables.loadingHints.Length)];
		loadingScreen.GetComponent<GarageFrameProperty> ().SetTextValue (chosenHint);
		
	}

	/// <summary>
	/// Unlike the other Enable methods, this and EnableLeaderboardScreen leave Game.lastScreen and
	/// Game.currentScreen unchanged.
	/// </summary>
	internal void EnableSettingScreen ()
	{
		settingsScreen.SetActive (true);
	}

	internal void EnableLeaderboardScreen ()
	{
		leaderboardScreen.SetActive (true);
	}

	internal void EnableStoreScreen ()
	{
		Game.lastScreen = Game.currentScreen;
		storeScreen.SetActive (true);
		Game.currentScreen = GameScreens.Store;

	}
	
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the handler attached only while
		// active; removal with a new delegate works because delegate equality compares target and
		// method.
		CameraAnimate.CamAnimationFinished += new CameraAnimate.OnCameraAnimationFinish(CameraAnimate_CamAnimationFinished);
	}
	
	private void CameraAnimate_CamAnimationFinished (int houseID)
	{
		// Reaching the garage (id 2) stops CameraAnimate and enables the GaragePodiumRotator on
		// the same object.
		if (houseID == 2)
		{	
			CameraAnimate.instance.enabled = false;
			CameraAnimate.instance.gameObject.GetComponent<GaragePodiumRotator>().enabled = true;
		}
		lastTargetID = houseID;
	}
	
	void OnDisable()
	{
		CameraAnimate.CamAnimationFinished -= new CameraAnimate.OnCameraAnimationFinish(CameraAnimate_CamAnimationFinished);
	}

	void OnDestroy()
	{

		instance = null;
	}

}
