// The main-menu jobs: each driven through the host's commands as a player would, asserting what is shown or saved.
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using Reign;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Drives the main menu, garage, store, stage select, leaderboard and area map through host
	/// command lines, and checks shown text, scene objects, saved PlayerPrefs and log lines. Tests
	/// that begin with Run rely on the base constructor's boot into the main menu on an empty prefs
	/// file. Others first save prefs with Start, or build a leaderboard with StartWithBoard.
	/// Purchases and ads succeed only when the test has queued a payment or an ad with the ForTest
	/// calls; otherwise they are declined. Garage is the path prefix of the garage screen's
	/// methods, so "click " + Garage + name calls that method.
	/// </summary>
	public class MenuTests : GameTest
	{
		const string Garage = "Canvas/Garage/GarageScreenScript.";

		[Fact]
		public void StartLoadsProgressSignsInAndStartsServices()
		{
			// Saved money and stars show on the menu straight after boot, and the boot itself
			// signs in and starts every service object.
			Start("totalMoney", 1234, "totalStars", 7);
			Assert.Equal("1234", Text("MainMenu/moneyText"));
			Assert.Equal("7", Text("MainMenu/starsText"));
			Assert.True(Logged("[PlayGames] signed in"));
			Assert.False(Active("Canvas/Loading"));
			Assert.True(Find("AudioManager/mainMenuMusic").GetComponent<AudioSource>().isPlaying);
			foreach (string service in new[] { "Advertisements", "IAPDemo", "SocialDemo", "AnalyticsDemo" })
				Assert.True(Active(service), service);
			Assert.True(Logged("[IAP] store initialised") && Logged("[Reign IAP] store initialised"));
		}

		[Fact]
		public void ScreensOpenAndBackKeyReturnsToMenuThenQuits()
		{
			Transform cam = Find("Main Camera").transform;
			UITweenPosition frame = Find("MainMenu/Frame").GetComponent<UITweenPosition>();
			// camFinished starts at -1 so that an animation id that is never reported fails the
			// later checks.
			int reversed = 0, camFinished = -1;
			frame.onReverseFinish = new UnityEngine.Events.UnityEvent();
			frame.onReverseFinish.AddListener(() => reversed++);
			Run("click MainMenu/Frame/UITweenPosition.PlayReverseDelayed", "wait 1");
			Assert.Equal(1, reversed);	// once, not again at every later step
			// Each pair is the canvas name and the middle of its menu button's method name, e.g.
			// Garage opens through BtnGarageScreenScreen's pattern "Btn" + "Garage" + "Screen".
			foreach ((string screen, string button) in new[] { ("Settings", "Setting"), ("Garage", "Garage"), ("Store", "Store"),
				("StageSelect", "StageSelect"), ("Leaderboard", "Leaderboard") }) {
				Run("click MainMenu/MenuScreenScript.Btn" + button + "Screen", "wait 2");
				Assert.True(Active("Canvas/" + screen) && !Active("Canvas/MainMenu"), screen);
				// The garage moves the camera to x > 39.5 and turns on the podium rotator. Stage
				// select puts the camera at (20, 5, -12).
				if (screen == "Garage") Assert.True(cam.position.x > 39.5f && Find("Main Camera").GetComponent<GaragePodiumRotator>().enabled);
				if (screen == "StageSelect") Assert.True((cam.position - new Vector3(20, 5, -12)).magnitude < 0.01f);
				Run("key Escape", "wait 1");
				Assert.True(Active("Canvas/MainMenu") && !Active("Canvas/" + screen), screen);
			}
			// Keeps only the last animation id reported, so each check sees the latest one.
			CameraAnimate.CamAnimationFinished += id => camFinished = id;
			Run("click MainMenu/MenuScreenScript.BtnStageSelectScreen", "click StageSelect/LevelSelectionScript.BtnGarageScreen", "wait 2", "key Escape");
			Assert.Equal(2, camFinished);	// the move back to stage select has only begun
			Run("wait 2");
			// Once the move back ends, id 1 is reported and the rotator is off again.
			Assert.Equal(1, camFinished);
			Assert.True(Active("Canvas/StageSelect") && (cam.position - new Vector3(20, 5, -12)).magnitude < 0.01f);
			Assert.False(Find("Main Camera").GetComponent<GaragePodiumRotator>().enabled);
			Run("key Escape", "wait 2", "key Escape", "wait 1", "key Escape");	// stage select's back returns to the garage
			Assert.True(Active("Canvas/Quit"));
			// Escape on the quit prompt closes it. Escape on the menu opens it.
			Run("key Escape");
			Assert.False(Active("Canvas/Quit"));
			Run("key Escape", "click Quit/GameQuitScreen.BtnQuitGame");
			Assert.True(Host.QuitRequested);
		}

		[Fact]
		public void SettingsToggleMusicRateShareAndOpenLinks()
		{
			Run("click MainMenu/MenuScreenScript.BtnSettingScreen", "wait 1", "click Settings/SettingsScreen.ToggleMusicButton");
			// A muted setting is saved as -1, and the mute applies to traffic sound as well as
			// menu music.
			Assert.Equal(-1, Pref("musicMuted"));
			Assert.True(Find("AudioManager/mainMenuMusic").GetComponent<AudioSource>().mute);
			Assert.True(Find("AudioManager/trafficSound0").GetComponent<AudioSource>().mute);
			// Each toggle's knob slides to x = -20 when switched.
			Assert.Equal(-20f, Find("Settings/musicBtn").GetComponent<RectTransform>().anchoredPosition.x);
			Run("click Settings/SettingsScreen.ToggleSoundButton", "click Settings/SettingsScreen.ToggleQualitySettingButton");
			Assert.Equal(-20f, Find("Settings/soundBtn").GetComponent<RectTransform>().anchoredPosition.x);
			Assert.Equal(-20f, Find("Settings/qualityBtn").GetComponent<RectTransform>().anchoredPosition.x);
			Run("click Settings/SettingsScreen.BtnRateGame", "click Settings/SettingsScreen.BtnShareGame",
				"click Settings/SettingsScreen.BtnFacebook", "click Settings/SettingsScreen.BtnTwitter", "click Settings/SettingsScreen.BtnMoreGames");
			Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details"));
			Assert.Equal(1, Pref("ratedGame"));
			Assert.True(Logged("[Reign] share") && Logged("Try it: https://play.google.com/store/apps/details"));
			Assert.True(Logged("OpenURL: https://www.facebook.com/") && Logged("OpenURL: https://twitter.com/"));
			Assert.True(Logged("OpenURL: https://play.google.com/store/search"));
			// After a reboot the mute is read back from the saved prefs.
			Restart();
			Run("click MainMenu/MenuScreenScript.BtnSettingScreen");
			Assert.True(Find("AudioManager/mainMenuMusic").GetComponent<AudioSource>().mute);
		}

		[Fact]
		public void ResetProgressWipesSavesAndReloadsTheMenu()
		{
			// The saved state covers every kind of progress that the reset has to clear.
			Start("totalMoney", 5000, "totalStars", 9, "stars03", 3, "heroCar1", Game.unlockedCarString);
			(Game.selectedStage, Game.selectedMission) = (1, 14);	// as after an endless run
			Run("click MainMenu/MenuScreenScript.BtnResetSettings", "wait 0.5");
			// The reset reloads the menu showing zeros and deletes per-mission stars and car
			// records.
			Assert.Equal("0", Text("MainMenu/moneyText"));
			Assert.Equal("0", Text("MainMenu/starsText"));
			Assert.Equal(0, Pref("totalMoney"));
			Assert.Null(Pref("stars03"));
			Assert.Null(Pref("heroCar1"));
			Run("click MainMenu/MenuScreenScript.BtnPlayGame", "wait 0.6");
			// Play then behaves as for a new player: it goes straight to stage 0, mission 0,
			// despite the selection set above.
			Assert.Equal((0, 0), (LevelsMissionManager.instance.currentStage, LevelsMissionManager.instance.currentMission));
		}

		[Fact]
		public void GarageShowsPodiumCarStatsLockAndPrice()
		{
			// Three stars are fewer than the third car's price, so its star frame shows.
			Start("totalStars", 3);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "wait 1");
			Assert.True(Active("Podium/NCar07(Clone)"));
			Assert.False(Active("Garage/lockButton"));
			// The starter car NCar07 is unlocked with health 50.
			Assert.Equal(50f, Find("Garage/healthSlider").GetComponent<UnityEngine.UI.Slider>().value);
			Run("click " + Garage + "BtnRightPressed");
			Assert.True(Active("Podium/NCar04(Clone)") && !Active("Podium/NCar07(Clone)"));
			Assert.True(Active("Garage/lockButton") && Active("Garage/cashFrame") && !Active("Garage/starFrame"));
			// The second car is locked behind cash (2000). The third car is locked behind 6 stars.
			Assert.Equal("2000", Text("Garage/cashFrame/economomyValue"));
			Run("click " + Garage + "BtnRightPressed");
			Assert.True(Active("Garage/starFrame"));
			Assert.Equal("6", Text("Garage/starFrame/economomyValue"));
			// From the third car, three steps left pass the second and first cars and wrap to the
			// last one, NCar14.
			Run("click " + Garage + "BtnLeftPressed", "click " + Garage + "BtnLeftPressed", "click " + Garage + "BtnLeftPressed");
			Assert.True(Active("Podium/NCar14(Clone)"));
		}

		[Fact]
		public void BuyingACarForCashAndAPremiumCarThroughBilling()
		{
			Start("totalStars", 3, "totalMoney", 5000);
			// Escape closes the unlock prompt but keeps the garage open.
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnRightPressed", "click " + Garage + "BtnUnlock", "key Escape");
			Assert.True(Active("Canvas/Garage") && !Active("Garage/promptUnlockCarFrame"));
			Run("click " + Garage + "BtnUnlock");
			Assert.Equal("Do you want to purchase this car for 2000?", Text("Garage/promptUnlockCarFrame/economomyValue"));
			Run("click " + Garage + "UnlockCarFromGarage");
			Assert.False(Active("Garage/promptUnlockCarFrame"));
			// 5000 less the 2000 price leaves 3000, saved and shown in the garage.
			Assert.Equal(3000, Pref("totalMoney"));
			Assert.Equal("3000", Text("Garage/cashLabel"));
			Assert.Equal("ur0011111111c00111h52g1.95p0w0", Pref("heroCar1"));
			Assert.False(Active("Garage/lockButton"));
			Assert.Equal(2, Pref("carPurchaseCount"));

			// Eleven more steps from car 1 reach car 12, which is sold through billing, not cash.
			for (int i = 1; i < 12; i++) Run("click " + Garage + "BtnRightPressed");
			Run("click " + Garage + "BtnUnlock");
			// With no payment queued the purchase is declined and the car stays locked.
			Assert.True(Logged("purchase of " + Purchaser.item7 + " declined"));
			Assert.True(Active("Garage/lockButton"));
			UnityPurchasing.PayNextPurchaseForTest(Purchaser.item7);
			Run("click " + Garage + "BtnUnlock");
			Assert.Equal("ur0000000000c00000h74g1.4p0w0", Pref("heroCar12"));
			Assert.False(Active("Garage/lockButton"));
			Run("key Escape");
			// The billed car costs no cash: the menu still shows 3000.
			Assert.Equal("3000", Text("MainMenu/moneyText"));
		}

		[Fact]
		public void SpeedAndHealthUpgradesCostCashAndSaveTheCar()
		{
			// 2500 covers a speed upgrade and a health upgrade at 1000 each, leaving 500.
			Start("totalMoney", 2500);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnUpgradeSpeed");
			Assert.Equal("Upgrade for 1000$?", Text("Garage/promptUpgradeFrame/economomyValue"));
			Run("click " + Garage + "BtnUpdateValues");
			Assert.False(Active("Garage/promptUpgradeFrame"));
			Run("click " + Garage + "BtnUpgradeHealth", "click " + Garage + "BtnUpdateValues");
			Assert.Equal(500, Pref("totalMoney"));
			Assert.Equal("500", Text("Garage/cashLabel"));
			Assert.Equal("ur0011111111c00111h55g1.9p0w0", Pref("heroCar0"));
			// Health goes from 50 to 55, and the speed slider reads 1 − 1.9/3 ≈ 0.367.
			Assert.Equal(55f, Find("Garage/healthSlider").GetComponent<UnityEngine.UI.Slider>().value);
			Assert.Equal(1 - 1.9f / 3, Find("Garage/speedSlider").GetComponent<UnityEngine.UI.Slider>().value, 3);
		}

		[Fact]
		public void PaintAndWheelsApplyAndLockedOnesAreBought()
		{
			Start("totalMoney", 600);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnApplyPaintJob Paint/1");
			Material body = Find("Podium/NCar07(Clone)/Car_Body").GetComponent<MeshRenderer>().sharedMaterial;
			// Index 6 is NCar07's entry in the car settings. Paint 1 applies its second colour to
			// the body material.
			Color second = Find("VelriNorCarSettings").GetComponent<VelriNorCarSettings>().velriNorCars[6].carColors[1];
			Assert.Equal(second, body.GetColor("_DiffuseColor"));
			Assert.True(Active("Garage/Paint/3/Lock"));
			Run("click " + Garage + "BtnApplyPaintJob Paint/3");
			Assert.Equal("Apply paint for 500$?", Text("Garage/promptPurchaseFrame/economomyValue"));
			Run("click " + Garage + "ButtonUnlockCarFeature");
			// Paint 3 is locked and costs 500: 600 becomes 100.
			Assert.Equal(100, Pref("totalMoney"));
			Assert.False(Active("Garage/Paint/3/Lock"));
			Run("click " + Garage + "BtnSwitchTyres Wheels/List/1");
			// Leaving and reopening the garage shows that the chosen wheels were saved.
			Run("key Escape", "wait 1", "click MainMenu/MenuScreenScript.BtnGarageScreen");
			// Wheel 1 shifts the wheel texture by 100/1024 = 0.09765625.
			Assert.Equal(100 / 1024f, Find("Podium/NCar07(Clone)/Wheel_RR").GetComponent<MeshRenderer>().sharedMaterial.GetTextureOffset("_MainTex").x);
			Assert.Equal("ur0011111111c00101h50g2p3w0.09765625", Pref("heroCar0"));
		}

		[Fact]
		public void RewardedVideosInGarageAndStorePayOnceWatched()
		{
			Start("totalMoney", 100);
			// Two ads are queued, yet the two star clicks credit only one star.
			Chartboost.SupplyAdForTest(true);
			Chartboost.SupplyAdForTest();
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnAddStarsIntoInventory", "click " + Garage + "BtnAddStarsIntoInventory");
			Assert.Equal("1", Text("Garage/starLabel"));
			Assert.Equal(1, Pref("totalStars"));
			Run("click " + Garage + "BtnEnableStoreScreen");
			GoogleMobileAds.Api.RewardBasedVideoAd.SupplyAdForTest();
			// The store's video ad pays 500 (100 to 600) and counts toward videoAdsCount, which
			// reads 2 after the garage clicks and this one.
			Run("click Store/StoreScreenScript.ButtonWatchVideoAd", "wait 0.1");
			Assert.Equal("600", Text("Store/moneyLabel"));
			Assert.Equal(600, Pref("totalMoney"));
			Assert.Equal(2, Pref("videoAdsCount"));
			Chartboost.SupplyAdForTest(true);
			Chartboost.SupplyAdForTest();
			// Two more queued ads and two clicks add 500 once more: 600 becomes 1100.
			Run("click Store/StoreScreenScript.ButtonWatchVideoAd", "click Store/StoreScreenScript.ButtonWatchVideoAd");
			Assert.Equal(1100, Pref("totalMoney"));
		}

		[Fact]
		public void StoreCarouselPacksRemoveAdsAndRestore()
		{
			Run("click MainMenu/MenuScreenScript.BtnStoreScreen", "wait 0.5", "click Store/StoreScreenScript.BtnRightPressed", "wait 1");
			// One step right moves the pack carousel 180 to the left and shows the left button.
			Assert.Equal(-180f, Find("Store/frameTransform").transform.localPosition.x, 0);
			Assert.True(Active("Store/leftButton"));
			UnityPurchasing.PayNextPurchaseForTest(Purchaser.item2);
			// Only item2 has a payment queued: the money pack credits 40000 and the 8-star pack is
			// declined.
			Run("click Store/StoreScreenScript.ButtonMoneyPack2", "click Store/StoreScreenScript.Button8Star");
			Assert.Equal("40000", Text("Store/moneyLabel"));
			Assert.Equal(40000, Pref("totalMoney"));
			Run("click Store/StoreScreenScript.ButtonRemoveAds");
			// Neither stars nor the remove-ads flag were saved, so removing ads without a payment
			// changes nothing.
			Assert.Null(Pref("totalStars") ?? Pref("adsRemoved"));
			UnityPurchasing.PayNextPurchaseForTest(Purchaser.item9);
			Run("click Store/StoreScreenScript.ButtonRemoveAds", "click Store/StoreScreenScript.BtnRestore");
			// With item9 paid, ads are removed and saved. The remove-ads frame stays hidden after
			// a reboot.
			Assert.Equal(1, Pref("adsRemoved"));
			Assert.True(Logged("[Reign IAP] restore found nothing"));
			Restart();
			Run("click MainMenu/MenuScreenScript.BtnStoreScreen");
			Assert.False(Active("Store/removeAdsFrame"));
		}

		[Fact]
		public void StageSelectShowsAreasLocksStarsAndEndlessButtons()
		{
			// Mission index 3 is the furthest unlocked, so buttons 1–4 are open and 5 is locked.
			// stars00 and stars01 show as three stars and one star.
			Start("currentUnlockedMission", 3, "stars00", 3, "stars01", 1, "missionChaseUnlocked", 1, "endlessChaseScore", 42);
			Run("click MainMenu/MenuScreenScript.BtnPlayGame");
			const string area1 = "areaBoardHolder/1/Scroll View/Content/";
			Assert.Equal("Shelter Island City", Text("areaBoardHolder/1/areaText"));
			Assert.False(Active(area1 + "4/lockSprite") || Active(area1 + "15/lockSprite"));
			Assert.True(Active(area1 + "5/lockSprite") && Active("areaBoardHolder/2/Scroll View/Content/1/lockSprite"));
			Assert.True(Active(area1 + "1/Stars/Star3") && Active(area1 + "2/Stars/Star1") && !Active(area1 + "2/Stars/Star2") && !Active(area1 + "5/Stars"));
			Assert.False(Active("areaBoardHolder/1/Btn - Endless Chase/lockSprite"));
			Assert.Equal("Best:42", Text("areaBoardHolder/1/Btn - Endless Chase/bestScoreText"));
			// With no board configured the rank shows "-" while the best score comes from prefs.
			Assert.Equal("Global Rank: -", Text("areaBoardHolder/1/Btn - Endless Chase/rankText"));
			Assert.True(Active("areaBoardHolder/2/Btn - Endless Pursuit/lockSprite"));
			Run("click StageSelect/LevelSelectionScript.RightBtn", "wait 1");
			// One step right slides the area boards 850 to the left.
			Assert.Equal(-850f, Find("StageSelect/areaBoardHolder").transform.localPosition.x, 0);
			Assert.True(Active("StageSelect/leftBtn"));
			// The third button loads mission index 2.
			Run("click areaBoardHolder/1/AreaSelectionScreen.BtnSelectMission 1/Scroll View/Content/3", "wait 0.1");
			Assert.Equal("Gameplay", Application.loadedLevelName);
			Assert.Equal(2, LevelsMissionManager.instance.currentMission);
			Start("currentUnlockedMap", 2);
			Run("click MainMenu/MenuScreenScript.BtnStageSelectScreen", "wait 1", "key Escape", "wait 1", "click MainMenu/MenuScreenScript.BtnStageSelectScreen");
			Assert.Equal("", Text("areaBoardHolder/3/Btn - Endless/rankText"));	// an area button shows no board's rank
		}

		[Fact]
		public void LeaderboardPagesBoardsTabsNameAndNativeBoard()
		{
			// Rivals score 100 to 3000 in steps of 100. Only Rival26 to Rival30 beat 2550, so
			// "mine" ranks 6th.
			string[] rivals = Enumerable.Range(1, 30).Select(i => "Rival" + i + ":" + i * 100).Append("mine:2550").ToArray();
			PlayerPrefs.SetString("LeaderboardPlayerId", "mine");
			StartWithBoard(0, rivals);
			Run("click MainMenu/MenuScreenScript.BtnLeaderboardScreen");
			Assert.Equal("6", Text("Leaderboard/rankText"));
			Assert.Equal("Rival30", Text("Leaderboard/Global List/Entry1/playerName"));
			Assert.Equal("2550", Text("Leaderboard/Global List/Entry6/playerScore"));
			Run("click Leaderboard/LeaderboardScreen.DownArrow");
			// Pages move ten entries: ranks 1–5 are Rival30–26, 6 is "mine", 7–10 are Rival25–22,
			// so rank 11 is Rival21.
			Assert.Equal("11", Text("Leaderboard/Global List/Entry1/playerRank"));
			Assert.Equal("Rival21", Text("Leaderboard/Global List/Entry1/playerName"));
			Run("click Leaderboard/LeaderboardScreen.UpArrow");
			Assert.Equal("Rival30", Text("Leaderboard/Global List/Entry1/playerName"));
			Run("click Leaderboard/LeaderboardScreen.BtnEditNameLeaderboard", "type Edit/nameInput Zed", "type Edit/emailInput zed@example.org",
				"click Edit/LBEditScreen.ButtonLogin", "wait 0.1");
			// The new name is saved and replaces "mine"'s name on its board row.
			Assert.Equal("Zed", Pref("PlayerName"));
			Assert.Equal("Zed", Text("Leaderboard/Global List/Entry6/playerName"));
			Run("click Leaderboard/LeaderboardScreen.ToggleChasePursuitLeaderboard");
			// The other board holds no scores: rank "-" and empty rows.
			Assert.Equal("-", Text("Leaderboard/rankText"));
			Assert.Equal("", Text("Leaderboard/Global List/Entry1/playerName"));
			Run("click Leaderboard/LeaderboardScreen.ButtonSocialClicked");
			Assert.True(Active("Leaderboard/Social List") && !Active("Leaderboard/Global List") && Active("Leaderboard/socialBtnIndicator"));
			Run("click Leaderboard/LeaderboardScreen.OnMoreButtonPressed");
			Assert.True(Logged("[PlayGames] the leaderboards screen would open"));
		}

		[Fact]
		public void AchievementsUnlockSaveReportAndSyncAtSignIn()
		{
			// A saved achievement with no saved report is reported and marked when the app signs
			// in at boot.
			Start("totalMoney", 90000, "achievementsCompleted5", 1);
			Assert.True(Logged("ReportProgress " + GPGSIds.achievement_drift_king + " 100 ok"));
			Assert.Equal(1, Pref("achievementsCompletedGooglePlay5"));
			UnityPurchasing.PayNextPurchaseForTest(Purchaser.item1);
			// With 90000 saved, the paid money pack completes achievement 1 and reports it at
			// once.
			Run("click MainMenu/MenuScreenScript.BtnStoreScreen", "click Store/StoreScreenScript.ButtonMoneyPack1");
			Assert.Equal(1, Pref("achievementsCompleted1"));
			Assert.True(Logged("ReportProgress " + GPGSIds.achievement_rich_man + " 100 ok"));
			Assert.Equal(1, Pref("achievementsCompletedGooglePlay1"));
		}

		[Fact]
		public void ReignPurchaseCallbacksCreditWhatWasBought()
		{
			Run("click MainMenu/MenuScreenScript.BtnStoreScreen");
			// With no payment queued, the purchase callback credits nothing.
			IAPDemo.buyItem(IAPDemo.item1);
			Assert.Null(Pref("totalMoney"));
			InAppPurchaseManager.PayNextPurchaseForTest(IAPDemo.item1);
			InAppPurchaseManager.PayNextPurchaseForTest(IAPDemo.item12);
			IAPDemo.buyItem(IAPDemo.item1);
			IAPDemo.buyItem(IAPDemo.item12);
			// Both paid items together give 15000 money and 15 stars, and the store label updates.
			Assert.Equal(15000, Pref("totalMoney"));
			Assert.Equal("15000", Text("Store/moneyLabel"));
			Assert.Equal(15, Pref("totalStars"));
		}

		[Fact]
		public void AnalyticsEventsFollowThePlayer()
		{
			Start("totalMoney", 3000, "totalStars", 3);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnApplyPaintJob Paint/1",
				"click " + Garage + "BtnRightPressed", "click " + Garage + "BtnUnlock", "click " + Garage + "UnlockCarFromGarage",
				"click " + Garage + "BtnAddStarsIntoInventory");
			// Substring(23) strips the "Analytics: CustomEvent " prefix, leaving each event's name
			// and parameters in the order the player acted.
			Assert.Equal(new[] { "gameStart", "Paint", "Car_Unlocked {Car : =Car04}", "Watch_Video_Ad" },
				Log.Where(l => l.StartsWith("Analytics: CustomEvent ")).Select(l => l.Substring(23)));
		}

		[Fact]
		public void AreaMapSlidesHousesMovesTheMarkerAndAimsTheRaycaster()
		{
			MoveAreaHouse house = Find("AreaMap/House2").GetComponent<MoveAreaHouse>();
			Run("click AreaMap/UIStuffHandler.RightBtn");
			// A step right sets the house moving. After two steps it rests at x = -65 and the
			// right button is hidden.
			Assert.True(house.moveHouse);
			Run("wait 1", "click AreaMap/UIStuffHandler.RightBtn", "wait 1");
			Assert.True(Active("AreaMap/leftBtn") && !Active("AreaMap/rightBtn"));
			Assert.Equal((-65f, false), (house.transform.position.x, house.moveHouse));
			Run("click AreaMap/UIStuffHandler.LeftBtn", "wait 1", "click AreaMap/UIStuffHandler.LeftBtn", "wait 1");
			Assert.True(Active("AreaMap/rightBtn") && !Active("AreaMap/leftBtn"));
			// Two steps left bring it to x = 65.
			Assert.Equal(65f, house.transform.position.x);
			Run("hold Vertical 1", "wait 1", "hold Vertical 0");
			// One second of forward input moves the marker to z ≈ 15.
			Assert.Equal(15f, Find("AreaMap/PlayerMarker").transform.position.z, 1);
			Run("click Raycaster/RaycastScript.TargetPosition House2");
			RaycastScript ray = Find("AreaMap/Raycaster").GetComponent<RaycastScript>();
			Assert.True(ray.canAnimate && !ray.destinationReached);
			// Aiming at House2 sets the target to (90, 2.5, 0) and starts the move, which ends
			// exactly on the target within 10 s.
			Assert.Equal(new Vector3(90, 2.5f, 0), ray.targetPos);
			Run("wait 10");
			Assert.True(ray.destinationReached && !ray.canAnimate && ray.transform.position == ray.targetPos);
		}
	}
}
