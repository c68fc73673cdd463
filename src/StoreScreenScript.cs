/*
 * Runs a store screen that sells money and star packs, pays 500 money for each rewarded video
 * watched, and slides a strip of offer frames with arrow buttons. The arrows only shift a target x
 * position in 180-unit steps, and Update eases the strip toward it every frame. The Google and
 * Vungle reward callbacks set a flag that Update turns into money, while the VelrinorUnityAds and
 * Chartboost handlers are static and credit money directly. Ad event subscriptions are added in
 * OnEnable and removed in OnDisable, so they live only while the screen is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;


public class StoreScreenScript : MonoBehaviour
{
	public static StoreScreenScript instance;
	/// <summary>
	/// Highest value currentIndex may reach with the arrows: 7 normally, cut to 3 in Awake when ads
	/// are removed.
	/// </summary>
	int maxFrameOffset = 7;

	public Text moneyLabel;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject removeads;
	public GarageFrameProperty noVideoAdsPopUp;

	public RectTransform frameTransform;
	private int currentIndex = 0;
	/// <summary>
	/// Only x is ever written, so y and z stay 0 and Update also eases the strip's local y and z
	/// toward 0.
	/// </summary>
	private Vector3 target;

	public RectTransform starPackFrame;
	public RectTransform removeAdsFrame;

	public UITweenPosition frame;
	/// <summary>
	/// Raised by reward callbacks and consumed once by Update, which pays and clears it.
	/// </summary>
	private bool rewardCash;



	void Awake()
	{
		instance = this;

		maxFrameOffset = 7;
		if ((Advertisements.singleton.rewardBasedVideo == null) || (!Advertisements.singleton.rewardBasedVideo.IsLoaded()))
		{
			Advertisements.singleton.cacheRewardVideo();
		}

		// With ads removed, the remove-ads frame is hidden and the star pack frame moves to x
		// -360. The strip starts 440 units further left (target x goes from 0 to -440) and is
		// snapped there at once.
		if (Game.adsRemoved == 1)
		{
			starPackFrame.anchoredPosition = new Vector3(-360,0,0);

			//Disable remove ad buttons
			removeAdsFrame.gameObject.SetActive(false);
			MoveFrame(-440);

			maxFrameOffset = 3;
			frameTransform.localPosition = new Vector3(target.x, frameTransform.localPosition.y, 0);

		}
	}

	void Start()
	{
		// currentIndex is still 0 on the first Start, so this branch runs. MoveFrame(0) changes
		// nothing, and target.x is rebased on the strip's current anchored x.
		if (currentIndex == 0)
		{
			MoveFrame(0);
			leftButton.gameObject.SetActive(false);
			target.x = frameTransform.anchoredPosition.x;
		}
		else if (currentIndex == 1)
		{
			MoveFrame(-180);
		}
		else
		{
			MoveFrame(-720);
			rightButton.gameObject.SetActive(false);
		}
		    
		moneyLabel.text = Game.totalMoney.ToString();
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);

	}

	void OnEnable()
	{
		
		// Subscribes only if the Google video object exists at this moment; one created later is
		// not hooked up until the screen is enabled again.
		if (Advertisements.singleton.rewardBasedVideo != null)
		{
			Advertisements.singleton.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		}

		moneyLabel.text = Game.totalMoney.ToString();

		if (frame)
		{
			frame.PlayForwardDelayed();
		}

		//EVENT: vungle
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdFinishedEvent += onAdFinishedEvent;
		Vungle.adPlayableEvent += adPlayableEvent;

		EventSystem.current.SetSelectedGameObject(removeads);
	}

	void OnDisable()
	{
		if (Advertisements.singleton.rewardBasedVideo != null)
		{
			Advertisements.singleton.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
		}

		//EVENT: vungle
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdFinishedEvent -= onAdFinishedEvent;
		Vungle.adPlayableEvent -= adPlayableEvent;
	}

	/// <summary>
	/// Only raises the flag; the money is granted on the next Update.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		rewardCash = true;

	}

	void Update()
	{
		// Closes a fraction deltaTime*10 of the remaining gap each frame. At 60 fps that is about
		// 0.17, so about 90% of a step is covered in 0.2 seconds.
		if (frameTransform != null)
			frameTransform.localPosition = Vector3.Lerp(frameTransform.localPosition, target, Time.deltaTime * 10);


		if (rewardCash == true)
		{
			rewardCash = false;

			Game.totalMoney += 500;
			Game.SaveMoneyInGame();
			Game.videoAdsCount++;
			Game.SaveVideoAdsCount();
			RefreshMoneyText();
		}
	}

	/// <summary>
	/// For any lastScreen other than Menu or Garage, only the click sound plays and the store stays
	/// open.
	/// </summary>
	public void OnBackButtonPressed()
	{
		if (Game.lastScreen == GameScreens.Menu)
		{
			ScreenHandlerMainMenu.instance.EnableMainMenuScreen();
			this.gameObject.SetActive(false);
		}
		else if (Game.lastScreen == GameScreens.Garage)
		{
			this.gameObject.SetActive(false);

			Game.currentScreen = GameScreens.Garage;
			Game.lastScreen = GameScreens.Menu;
			GarageScreenScript.instance.RefreshMoneyText();
		}
		AudioManager.instance.buttonClickSound.Play();
	}

	public void ButtonRemoveAds()
	{
		Purchaser.singleton.BuyAction(Purchaser.item9);
		AudioManager.instance.buttonClickSound.Play();

		if (AnalyticsDemo.instance != null)
		{
			AnalyticsDemo.instance.SendAnalyticsResult("Remove_Ads");
		}
	}

	/// <summary>
	/// Tries providers in a fixed order (Chartboost, Google, VelrinorUnityAds, Vungle) and shows
	/// the no-ads popup if none is ready. The click sound and the analytics event fire in every
	/// case.
	/// </summary>
	public void ButtonWatchVideoAd()
	{		
		if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
		{
			// The handler removes itself after one completion; removing it first keeps it attached
			// once when an earlier video was closed before completing.
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;
			ChartboostSDK.Chartboost.showRewardedVideo(CBLocation.HomeScreen);	
		}
		else if ((Advertisements.singleton.rewardBasedVideo != null) && (Advertisements.singleton.rewardBasedVideo.IsLoaded()))
		{
			Advertisements.singleton.rewardBasedVideo.Show();
		}
		else if (VelrinorUnityAds.isReady(VelrinorUnityAds.ZoneRewardString))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			VelrinorUnityAds.ShowAds(VelrinorUnityAds.ZoneRewardString, options);
		}
		else if (Vungle.isAdvertAvailable())
		{
			var options = new Dictionary<string, object>();
			// Marks the Vungle ad as rewarded; the payout arrives through onAdFinishedEvent.
			options["incentivized"] = true;
			Vungle.playAdWithOptions(options);
		}
		else
		{
			noVideoAdsPopUp.gameObject.SetActive(true);
		}

		AudioManager.instance.buttonClickSound.Play();

		if (AnalyticsDemo.instance != null)
		{
			AnalyticsDemo.instance.SendAnalyticsResult("Watch_Video_Ad");
		}
	}

	/// <summary>
	/// Only a finished view pays. The label is refreshed through the main menu's storeScreen
	/// reference, not through this instance.
	/// </summary>
	public static void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Game.totalMoney += 500;
				Game.SaveMoneyInGame();
				Game.videoAdsCount++;
				Game.SaveVideoAdsCount();
				if (ScreenHandlerMainMenu.instance != null)
				{
					ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript>().RefreshMoneyText();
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


	/// <summary>
	/// Always pays 500, whatever the reward argument holds.
	/// </summary>
	public static void HandledidCompleteRewardedVideo(CBLocation location, int reward)
	{
		Game.totalMoney += 500;
		Game.SaveMoneyInGame();
		Game.videoAdsCount++;
		Game.SaveVideoAdsCount();
		if (ScreenHandlerMainMenu.instance != null)
		{
			ScreenHandlerMainMenu.instance.storeScreen.GetComponent<StoreScreenScript>().RefreshMoneyText();
		}

		//remove delegate
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
	}

	#region Vungle Delegate
	//Triggered When an ad starts playing.
	void onAdStartedEvent()
	{
	}

	//Triggered When an ad has finished playing.
	void onAdFinishedEvent(AdFinishedEventArgs arg)
	{
		// Only completed views raise the flag, so partial views pay nothing.
		if (arg.IsCompletedView)
		{
			rewardCash = true;
		}
	}

	void adPlayableEvent(bool playable)
	{
	}
	#endregion

	//IAP Purchase
	public void ButtonMoneyPack1()
	{
		// Each purchase button plays the click sound and passes a Purchaser item to BuyAction; no
		// money changes here.
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item1);
	}

	public void ButtonMoneyPack2()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item2);
	}

	public void ButtonMoneyPack3()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item3);
	}

	public void ButtonMoneyPack4()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item4);
	}

	public void ButtonMoneyPack5()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item5);
	}

	public void Button3Star()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item10);
	}

	public void Button8Star()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item11);
	}

	public void Button15Star()
	{
		AudioManager.instance.buttonClickSound.Play();
		Purchaser.singleton.BuyAction(Purchaser.item12);
	}





	void RefreshMoneyText()
	{
		moneyLabel.text = Game.totalMoney.ToString();
	}

	/// <summary>
	/// Each step moves the target 180 units left, so with a limit of 7 the strip travels at most
	/// 1260 units. A press at the limit does nothing, not even the click sound.
	/// </summary>
	public void BtnRightPressed()
	{
		if (currentIndex < maxFrameOffset)
		{
			currentIndex++;
			leftButton.gameObject.SetActive(true);
			MoveFrame(-180);
			if (currentIndex == maxFrameOffset)
			{
				rightButton.gameObject.SetActive(false);
			}
			AudioManager.instance.buttonClickSound.Play();
		}
	}

	public void BtnLeftPressed()
	{
		if (currentIndex > 0)
		{
			currentIndex--;
			rightButton.gameObject.SetActive(true);
			MoveFrame(180);
			if (currentIndex == 0)
			{
				leftButton.gameObject.SetActive(false);
			}
			AudioManager.instance.buttonClickSound.Play();
		}
	}

	/// <summary>
	/// Offsets add up, and the actual movement happens in Update.
	/// </summary>
	void MoveFrame(float mOffSet)
	{
		target.x += mOffSet;
	}

	public void BtnRestore()
	{
		AudioManager.instance.buttonClickSound.Play();
		IAPDemo.restoreClicked();
	}

	void OnDestroy() 
	{
		instance = null;
	}
}
