/*
 * Runs the end-of-run dialog for endless mode. Start shows the run's time and cash and the best
 * time for the current stage, plus a rank-percentile message and a garage alert. It also offers a
 * rewarded video for extra cash. AddMoreCashInInventory tries ad networks in a fixed order.
 * Chartboost and Unity Ads completions grant 500 directly through static handlers. AdMob and
 * Vungle completions only set rewardCash, and Update grants the 500 on the next frame. The event
 * subscriptions are paired between OnEnable and OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class EndlessDialogueScreen : MonoBehaviour
{
	public Text missionTypeLabel;
	public Text currentScoreLabel;
	public Text bestScoreLabel;	
	public Text cashEarnedLabel;
	public Text userMessageLabel;
	public LeaderboardScreen lbScreen;
	public UITweenPosition thisTween;
	public GameObject garageAlert;
	public GameObject bestScoreAlert;
	public GameObject nextselectedButton;

	[Header ("Frames")]
	public GarageFrameProperty noVideoAdsPopUp;

	int cashEarned;

	bool doublecashButtonClicked;
	bool doubleCashGot;
	bool rewardCash;
	
	void Start ()
	{
		// The score is the level time rounded to whole seconds.
		int currentScore = Mathf.RoundToInt (GameTimer.instance.TotalTimeInLevel);
		cashEarned = ScoreVelrinorManager.instance.moneyEarned;
		cashEarnedLabel.text = string.Format ("${0}", cashEarned);
		currentScoreLabel.text = string.Format ("{0}s", currentScore);
		 

		// Loading ads when endless mode completes...
		if (Advertisements.singleton.rewardBasedVideo == null || !Advertisements.singleton.rewardBasedVideo.IsLoaded ()) {
			Advertisements.singleton.cacheRewardVideo ();
		}

		// Stage 0 is chase and stage 1 is pursuit; any other stage leaves bestScore at 0, so the
		// alert below always shows.
		int bestScore = 0;
		if (LevelsMissionManager.instance.currentStage == 0) {
			bestScore = Mathf.Max (Game.endlessChaseScore, currentScore);
			missionTypeLabel.text = "Endless: Chase";
		} else if (LevelsMissionManager.instance.currentStage == 1) {
			bestScore = Mathf.Max (Game.endlessPursuitScore, currentScore);
			missionTypeLabel.text = "Endless: Pursuit";
		}
		bestScoreLabel.text = string.Format ("{0}s", bestScore);

		// Since bestScore is the larger of the stored and current values, this holds only when the
		// run ties or beats the stored best.
		if (currentScore >= bestScore) {
			if (bestScoreAlert != null)
				bestScoreAlert.gameObject.SetActive (true);		
		}

		updatePercentage (userMessageLabel);

		EvaluateGarageUpdates ();
	}
	void OnEnable ()
	{
		// The handler is attached only if the AdMob video object already exists when the screen is
		// enabled.
		RewardBasedVideoAd rewardBasedVideo = Advertisements.singleton.rewardBasedVideo;

		if (rewardBasedVideo != null) {			
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		}

		if (thisTween)
			thisTween.PlayForwardDelayed ();

		// Vungle rewarded video
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdFinishedEvent +=  onAdFinishedEvent; 
		Vungle.adPlayableEvent += adPlayableEvent;
	}
	
	void OnDisable ()
	{
		RewardBasedVideoAd rewardBasedVideo = Advertisements.singleton.rewardBasedVideo;

		if (rewardBasedVideo != null) {
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		}
		// Vungle rewarded video
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdFinishedEvent -=  onAdFinishedEvent; 
		Vungle.adPlayableEvent -= adPlayableEvent;
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{		
		// Only sets a flag; Update does the actual grant.
		rewardCash = true;
	}

	public static void updatePercentage(Text textlabel)
	{
		textlabel.text = string.Empty;
		
		// The rank string is expected as "rank/total"; with fewer than two parts the label stays
		// empty.
		int myRank = 1000, totalRanks = 1000;
		string[] parts = VelrinorBoard.instance.dailyRank.Split ('/');
		if (parts.Length >= 2)
		{
			myRank = int.Parse (parts [0]);
			totalRanks = int.Parse (parts [1]);
			
			// For "30/1000" the ratio is 0.03, giving the top 5% message, and "150/1000" gives
			// 0.15 and the top 20% message. A total of 0 produces Infinity or NaN, which fails
			// every test and falls to the bottom 50% message.
			float percentile = ((float)myRank) / ((float)totalRanks);
			
			if (percentile <= 0.05f) {
				textlabel.text = "You are in top 5% of the players.";
			} else if (percentile <= 0.10f) {
				textlabel.text = "You are in top 10% of the players.";
			} else if (percentile <= 0.2f) {
				textlabel.text = "You are in top 20% of the players.";
			} else if (percentile <= 0.5f) {
				textlabel.text = "You are in top 50% of the players.";
			} else {
				textlabel.text = "You are in bottom 50% of the players.";
			}
		}
	}
	
	public void BtnWatchVideoAds ()
	{
		AddMoreCashInInventory ();		
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void BtnGarageScreen ()
	{
		ScreenHandlerGameplay.instance.EnableLoadingScreen ();
		Application.LoadLevel ("MainMenu");
		if (AudioManager.instance != null) {
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopGameplaySTK ();
		}
		Game.currentScreen = GameScreens.Garage;
	}
	
	public void BtnNext ()
	{
		lbScreen.frame.gameObject.SetActive (true);
		lbScreen.frame.PlayForwardDelayed ();
		gameObject.SetActive (false);
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (nextselectedButton);
	}
	
	public void AddMoreCashInInventory ()
	{
		AudioManager.instance.buttonClickSound.Play ();
		if (Chartboost.hasRewardedVideo (CBLocation.HomeScreen)) {
			// Removing before adding keeps the handler attached only once, however many times the
			// button is pressed.
			Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
			Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;

			Chartboost.showRewardedVideo (CBLocation.HomeScreen);

		} else if (Advertisements.singleton.rewardBasedVideo != null && Advertisements.singleton.rewardBasedVideo.IsLoaded ()) {
			Advertisements.singleton.rewardBasedVideo.Show ();
		}
		else if(VelrinorUnityAds.isReady(VelrinorUnityAds.ZoneRewardString))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			VelrinorUnityAds.ShowAds(VelrinorUnityAds.ZoneRewardString,options);
		}
		// Vungle rewarded video
		else if (Vungle.isAdvertAvailable ()) {
			// onAdFinishedEvent grants the reward only after this flag is set.
			doublecashButtonClicked = true;
			Dictionary<string,object> options = new Dictionary<string, object>();
			options["incentivized"] = true;
			Vungle.playAdWithOptions (options);
			
		}
		else {
			// The pop-up is shown only when none of the four ad sources can play.
			noVideoAdsPopUp.ActivateObject();
		}
	}
	
	public static void HandledidCompleteRewardedVideo(CBLocation location, int reward)
	{
		Game.AddMoneyToVault (500);
		Game.SaveGameSettings ();		
		if (ScreenHandlerGameplay.instance != null) {			
			ScreenHandlerGameplay.instance.leaderBoardSCreen.transform.
				GetComponentInChildren<EndlessDialogueScreen>().CallbackCashAdded();
		}
		// The handler detaches itself, so each shown video grants at most once.
		Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
	}

	public static void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a fully watched ad pays out; skipped and failed results only log.
		case ShowResult.Finished:			
			Game.AddMoneyToVault (500);
			Game.SaveGameSettings ();		
			if (ScreenHandlerGameplay.instance != null) {				
				ScreenHandlerGameplay.instance.leaderBoardSCreen.transform.
				GetComponentInChildren<EndlessDialogueScreen>().CallbackCashAdded();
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

	// Vungle rewarded video
	void onAdStartedEvent()
	{
	}
	
	private void onAdFinishedEvent(AdFinishedEventArgs arg)
	{		
		// doubleCashGot is never cleared, so a Vungle video grants at most once per screen
		// instance.
		if (arg.IsCompletedView && doublecashButtonClicked && !doubleCashGot) {
			doubleCashGot = true;
			rewardCash = true;
		}
	}

	void Update ()
	{
		// The flag is cleared before granting, so one rewarded event gives exactly one 500
		// payment.
		if (rewardCash) {
			rewardCash = false;
			Game.AddMoneyToVault (500);
			Game.SaveGameSettings ();
			CallbackCashAdded ();
		}
	}

	void adPlayableEvent(bool playable)
	{
	}
	
	private void CallbackCashAdded ()
	{		
		RefreshCashLabel ();
	}

	/// <summary>
	/// Adds the fixed 500 reward to the on-screen total and shows the run's cash on the
	/// leaderboard screen.
	/// </summary>
	private void RefreshCashLabel ()
	{
		cashEarned += 500;
		float cashEarnedFloat = cashEarned;
		cashEarnedLabel.text = string.Format ("${0}", cashEarnedFloat);
		
		if (ScreenHandlerGameplay.instance != null) {
            ScreenHandlerGameplay.instance.leaderBoardSCreen.transform.
				GetComponent<LeaderboardScreen>().cashEarnedText.text = string.Format("{0} $",cashEarned);
		}
	}

	void EvaluateGarageUpdates()
	{
		// The alert starts hidden. It appears only if the flag is still false and the player can
		// afford an upgrade, and setting the flag stops later calls from showing it while the flag
		// stays true.
		garageAlert.SetActive (false);
		if (!Game.showGarageAlert && Game.totalMoney >= Game.minUpgradeCash) {
			Game.showGarageAlert = true;
			garageAlert.SetActive(true);
		}
    }

    public void buyRemoveAds()
    {
		// Starts a purchase of Purchaser.item9 through the Purchaser singleton.
		Purchaser.singleton.BuyAction (Purchaser.item9);	
	}
}
