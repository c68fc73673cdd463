/*
 * Runs the main menu panel: it shows the money and star totals from Game, sends each button to a
 * ScreenHandlerMainMenu screen before hiding itself, and starts the ad, purchase, social and
 * analytics helpers in Start. Static methods handle Google Play Games sign-in and achievement
 * syncing. Sign-in results go into the GoogleSignin PlayerPrefs key, which
 * AuthorizeOnStartForAndroid reads to skip automatic attempts after a failure. synchAch pushes
 * each locally completed achievement through ReportAch. OnEnable replays the frame tweens and
 * places the Google Plus button relative to an image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ChartboostSDK;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class MenuScreenScript : MonoBehaviour 
{
	public Text moneyText;
	public Text starsText;
	public UITweenPosition frameTitle;
	public UITweenPosition frameLeft;
	public UITweenPosition frameRight;
	public Image googlePlusButtonPosition;

	void Start()
	{
		moneyText.text = Game.totalMoney.ToString ();
		starsText.text = Game.totalStars.ToString ();

		AuthorizeOnStartForAndroid ();

		// Exceptions from this initialisation are swallowed so the service setup below still runs.
		try {
			Vungle.init("VUNGLE_ANDROID_APP_ID","VUNGLE_IOS_APP_ID","VUNGLE_WINDOWS_APP_ID");
		} catch {
		}		
		
		Chartboost.Create ();
		Chartboost.setShouldPauseClickForConfirmation (false);
		Chartboost.setAutoCacheAds (true);
		Advertisements.Create ();
		Purchaser.Create ();
		IAPDemo.Create ();
		SocialDemo.Create ();
		AnalyticsDemo.Create ();
		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
	}

	public void BtnSettingScreen ()
	{
		ScreenHandlerMainMenu.instance.EnableSettingScreen ();
		// Each Btn method opens its target screen first and then calls OnBackButtonPressed, which
		// only hides this panel and plays the click.
		OnBackButtonPressed ();
	}

	public void BtnGarageScreen ()
	{
		ScreenHandlerMainMenu.instance.EnableGarageScreen ();
		OnBackButtonPressed ();

		if (ScoresDemo.singleton != null)
			ScoresDemo.singleton.GooglePlusVisibility (false);
	}

	public void BtnStageSelectScreen()
	{
		ScreenHandlerMainMenu.instance.EnableLevelSelectionScreen ();
		OnBackButtonPressed ();

		if (ScoresDemo.singleton != null)
			ScoresDemo.singleton.GooglePlusVisibility (false);
	}
	
	public void BtnLeaderboardScreen ()
	{
		ScreenHandlerMainMenu.instance.EnableLeaderboardScreen();
		VelrinorBoard board = VelrinorBoard.instance;
        // The last argument is 0 when the chase leaderboard is shown and 1 otherwise; the
        // ScoresDemo request below uses 1 and 2 for the same two cases.
        board.SubmitScore(ScreenHandlerMainMenu.instance.leaderboardScreen.GetComponent<LeaderboardScreen>(), 0, ScreenHandlerMainMenu.instance.leaderboardScreen.GetComponent<LeaderboardScreen>().chaseLeaderboardShown ? 0 : 1);
		if (ScoresDemo.singleton != null)
			ScoresDemo.singleton.requestScoreButton_Clicked(ScreenHandlerMainMenu.instance.leaderboardScreen.GetComponent<LeaderboardScreen>().chaseLeaderboardShown ? 1 : 2, ScreenHandlerMainMenu.instance.leaderboardScreen.GetComponent<LeaderboardScreen>());

		OnBackButtonPressed ();
	}

	public void BtnStoreScreen()
	{
		ScreenHandlerMainMenu.instance.EnableStoreScreen ();
		OnBackButtonPressed ();

		if (ScoresDemo.singleton != null)
			ScoresDemo.singleton.GooglePlusVisibility (false);
	}

	public void BtnPlayGame ()
	{

		// A player with nothing unlocked beyond map 0, mission 0 goes straight into Gameplay;
		// anyone else gets the stage picker.
		if (Game.currentUnlockedMap == 0 && Game.currentUnlockedMission == 0)
		{
			if (AudioManager.instance != null) 
			{
				AudioManager.instance.buttonClickSound.Play ();
				AudioManager.instance.StopMainMenuSTK ();
			}
			ScreenHandlerMainMenu.instance.EnableLoadingScreen ();
			ScreenHandlerMainMenu.instance = null;
			Application.LoadLevel ("Gameplay");
			Resources.UnloadUnusedAssets ();
		} 
		else
		{
			BtnStageSelectScreen();
		}


		if (ScoresDemo.singleton != null)
			ScoresDemo.singleton.GooglePlusVisibility (false);
	}

	public void OnBackButtonPressed()
	{
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();
	}



	public void BtnResetSettings()
	{
		Chartboost.setShouldPauseClickForConfirmation (false);
		Chartboost.setAutoCacheAds (true);		
		Chartboost.Create ();
		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
		Chartboost.showRewardedVideo(CBLocation.HomeScreen);
		
		Game.ResetSettings ();
		Destroy (VelriNorCarSettings.instance.gameObject);
		Destroy (AudioManager.instance.gameObject);
		Application.LoadLevel (Application.loadedLevelName);
	}
	public void BtnGooglePlus()
	{
		Debug.Log("G+");
	}
	public void BtnSocialShare()
	{
		SocialDemo.shareAndSendPic ();
	}

	void OnEnable() 
	{
		moneyText.text = Game.totalMoney.ToString ();
		starsText.text = Game.totalStars.ToString ();
		if(frameTitle)
			frameTitle.PlayForwardDelayed();
		if( frameLeft )
			frameLeft.PlayForwardDelayed();
		if( frameRight )
			frameRight.PlayForwardDelayed();

		// While the garage is current the Google Plus button is left where it is.
		if (ScoresDemo.singleton != null
	        && Game.currentScreen != GameScreens.Garage
				) 
		{

			ScoresDemo.positionGPlus = this.googlePlusButtonPosition.rectTransform.position;
			// Shifts 32 units, scaled by the root's x scale, left of the image; image x 500 at
			// scale 1 gives 468.
			ScoresDemo.positionGPlus.x = this.googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
			// y is mirrored about the root's y (2*rootY - imageY), then lowered 32 scaled units;
			// rootY 384, imageY 700, scale 1 gives 36.
			ScoresDemo.positionGPlus.y = (((googlePlusButtonPosition.rectTransform.root.transform.position.y) * 2) - this.googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y);
			ScoresDemo.singleton.GooglePlusUpdate (true);
		}
		
	
	}
	void OnDisable() 
	{
	}

	public static void AuthorizeOnStartForAndroid()
	{
		// A stored 0, written by a failed sign-in, turns off automatic sign-in; a missing key
		// defaults to 1, so the first launch tries.
		if (PlayerPrefs.GetInt ("GoogleSignin", 1) == 0) return;

		System.Action<bool> callback = (bool success) => {

			if (success)
			{
				synchAch ();
				PlayerPrefs.SetInt("GoogleSignin", 1);
			}
			else
			{
				PlayerPrefs.SetInt("GoogleSignin", 0);
			}
		};

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Instance.Authenticate (callback, false);
	}

	public static void synchAch()
	{
		// Index i is reported for each true entry, so achievementsCompleted and
		// googleAchievementIds must share the same ordering.
		for (int i = 0; i < ScoresDemo.achievementsCompleted.Length; i++) {
			if (ScoresDemo.achievementsCompleted[i] == true)
			{
				ReportAch(i);
			}
		}
	}

	public static void ReportAch(int achievementId)
	{
		// Achievements already confirmed on Google Play are skipped; the confirmed flag is set
		// only in the success callback below, so a failed report is attempted again on the next
		// sync.
		if (ScoresDemo.achievementsCompletedGooglePlay[achievementId] || ScoresDemo.googleAchievementIds == null) return;
		
		if (PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.IsAuthenticated()) 
		{
			// 100.0f reports the achievement as fully complete; on success the status is also
			// persisted through Game.setAchievementGooglePlayStatus.
			PlayGamesPlatform.Instance.ReportProgress( ScoresDemo.googleAchievementIds[achievementId], 100.0f, (bool success) => {
				if (success)
				{
					ScoresDemo.achievementsCompletedGooglePlay[achievementId] = true;
					Game.setAchievementGooglePlayStatus(true, achievementId);
				}
			});
		}
	}

	public static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			// Request loaded achievements, and register a callback to process them
			Social.LoadAchievements (ProcessLoadedAchievements);
			PlayerPrefs.SetInt("GoogleSignin", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GoogleSignin", 0);
		}
	}

	public static void ProcessLoadedAchievements (IAchievement[] achievements)
	{
		// An empty achievement list skips syncing.
		if (achievements.Length == 0)
		{
		}
		else
		{
			synchAch ();
		}
	}

	public static void reportScore(int score, int leaderboard_id)
	{
		if (PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.IsAuthenticated()) 
		{
			Action<bool> callback = (bool success) => {
				
				if (success)
				{
				}
				else
				{
				}				
				
			};
			
			// leaderboard_id 0 selects the completed-levels board; any other value selects the
			// chase board.
			PlayGamesPlatform.Instance.ReportScore (score, leaderboard_id == 0 ? "LEADERBOARD_ID_COMPLETED_LEVELS" : "LEADERBOARD_ID_CHASE", callback);
		}
	}

	public void achievementScreen ()
	{
		// This callback handles only success, so it never writes 0 to GoogleSignin, and unlike
		// AuthorizeOnStartForAndroid it ignores the stored flag; on success it also reveals the
		// leaderboard screen's Google Play entry frame.
		System.Action<bool> callback = (bool success) => {

			if (success)
			{
				synchAch ();
				if(ScreenHandlerMainMenu.instance.leaderboardScreen.GetComponent<LeaderboardScreen>().googleplayGamesentryFrame)
					ScreenHandlerMainMenu.instance.leaderboardScreen.GetComponent<LeaderboardScreen>().googleplayGamesentryFrame.SetActive (true);

				PlayerPrefs.SetInt("GoogleSignin", 1);
			}
		};
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Instance.Authenticate (callback, false);
	}

	public void ProcessAuthentication1 (bool success)
	{
		if (success)
		{
			// Request loaded achievements, and register a callback to process them
			Social.LoadAchievements (ProcessLoadedAchievements);
			Social.ShowAchievementsUI();
			PlayerPrefs.SetInt("GoogleSignin", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GoogleSignin", 0);
		}
	}
	
	public void showGooglePlayAch()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}
	public void showGooglePlayLeaderboard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}	
}
