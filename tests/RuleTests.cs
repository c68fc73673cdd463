// The rules the jobs rest on, related cases grouped in one test each, run on the real scripts in the host's scenes.
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using Reign;
using Xunit;

namespace GameTests
{
	public class RuleTests : GameTest
	{
		const string Garage = "Canvas/Garage/GarageScreenScript.";

		[Fact]
		public void CarRecordLoadsEachFieldSavesItBackAndFillsDefaults()
		{
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen");
			GarageCarProperty car = GarageCarProperty.instance;
			car.LoadCarData(3, "ur0110c101h61.5g1.25p2w0.5");
			Assert.Equal(new[] { 0, 1, 1, 0 }, car.wheelsLockedID);
			Assert.Equal(new[] { 1, 0, 1 }, car.paintLockedID);
			Assert.Equal((61.5f, 1.25f, 2, 0.5f), (car.healthValue, car.gearValue, car.currentPaintID, car.currentWheelID));
			VelriNorCarSettings.VelriNorCarSetting settings = VelriNorCarSettings.instance.velriNorCars[GameVariables.carSequenceIndex[3] - 1];
			Assert.Equal((61.5f, 1.25f, 2), (settings.currentHealth, settings.currentGearRatio, settings.currentColor));
			car.SaveCarData();
			Assert.Equal("ur0110c101h61.5g1.25p2w0.5", Pref("heroCar3"));
			car.LoadCarData(5, "ur00c00h0g0p0w0");
			Assert.Equal("ur00c00h60g1.75p0w0", Pref("heroCar5"));
			car.LoadCarData(4, Game.lockedCarString);
			Assert.Null(car.paintLockedID);
			Assert.True(Active("Garage/lockButton"));
		}

		[Fact]
		public void SaveStarValueKeepsOnlyABetterResult()
		{
			Game.SaveStarValue(0, 4, 2);
			Assert.Equal((2, 2), (Game.LoadStarValue(0, 4), Game.totalStars));
			Game.SaveStarValue(0, 4, 1);
			Game.SaveStarValue(0, 4, 2);
			Assert.Equal((2, 2), (Game.LoadStarValue(0, 4), Game.totalStars));
			Game.SaveStarValue(0, 4, 3);
			Assert.Equal(3, Pref("stars04"));
			Assert.Equal(0, Game.LoadStarValue(0, 5));
			Assert.Equal(3, Game.LoadTotalStars());
		}

		[Fact]
		public void AchievementThresholdsAreReportedOnce()
		{
			int Reports(string id) => Log.Count(l => l.Contains("ReportProgress " + id + " "));
			Game.totalMoney = 99999;
			Game.endlessChaseScore = 199;
			Game.levelFailedCount = 1;
			Game.checkAndUnlockAcheivements();
			Assert.DoesNotContain(Log, l => l.Contains("ReportProgress"));
			Game.AddMoneyToVault(1);
			Game.endlessChaseScore = 200;
			Game.levelFailedCount = 2;
			Game.checkAndUnlockAcheivements();
			Game.AddMoneyToVault(5000);
			Assert.Equal((1, 1, 1), (Reports(GPGSIds.achievement_rich_man), Reports(GPGSIds.achievement_no_boundations), Reports(GPGSIds.achievement_never_gonna_give_it_up)));
			Assert.Equal(1, Pref("achievementsCompleted1"));
			Restart();
			Assert.Equal(0, Reports(GPGSIds.achievement_rich_man));
		}

		[Fact]
		public void GarageUpgradesStopAtTheCarsCaps()
		{
			Start("totalMoney", 20000);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen");
			int health = 0, speed = 0;
			for (; Active("Garage/healthButtonUpgrade") && health < 20; health++) Run("click " + Garage + "BtnUpgradeHealth", "click " + Garage + "BtnUpdateValues");
			for (; Active("Garage/speedButtonUpgrade") && speed < 20; speed++) Run("click " + Garage + "BtnUpgradeSpeed", "click " + Garage + "BtnUpdateValues");
			Assert.Equal((6, 5), (health, speed));
			Assert.Equal(20000 - 11 * 1000, Pref("totalMoney"));
			Run("click " + Garage + "BtnUpgradeHealth", "click " + Garage + "BtnUpdateValues");
			Assert.Equal(9000, Pref("totalMoney"));
			Assert.StartsWith("ur0011111111c00111h80g", (string)Pref("heroCar0"));
			Assert.Equal(1.5f, GarageCarProperty.instance.gearValue, 3);
		}

		[Fact]
		public void BillingAnswersUnpaidUnlessTheTestMakesItPay()
		{
			Run("click MainMenu/MenuScreenScript.BtnStoreScreen", "click Store/StoreScreenScript.ButtonMoneyPack1", "click Store/StoreScreenScript.Button3Star",
				"click Store/StoreScreenScript.ButtonRemoveAds", "click Store/StoreScreenScript.BtnRestore");
			IAPDemo.buyItem(IAPDemo.item2);
			Assert.Equal(4, Log.Count(l => l.Contains(" declined")));
			Assert.Equal("0", Text("Store/moneyLabel"));
			Assert.Null(Pref("totalMoney") ?? Pref("totalStars") ?? Pref("adsRemoved"));
			UnityPurchasing.PayNextPurchaseForTest(Purchaser.item1);
			Run("click Store/StoreScreenScript.ButtonMoneyPack1", "click Store/StoreScreenScript.ButtonMoneyPack1");
			Assert.Equal(15000, Pref("totalMoney"));
		}

		[Fact]
		public void ErrorPathsLockedCarNotEnoughCashNoVideoLockedMission()
		{
			Start("totalMoney", 900, "currentUnlockedMission", 2);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnUpgradeSpeed");
			Assert.Equal("You don't have enough cash. Get more cash?", Text("Garage/promptStoreFrame/economomyValue"));
			Assert.False(Active("Garage/promptUpgradeFrame"));
			Run("click " + Garage + "BtnAddStarsIntoInventory");
			Assert.True(Active("Garage/noVideoAdsPopUp"));
			Run("key Escape", "key Escape", "click " + Garage + "BtnRightPressed", "click " + Garage + "BtnPlayGame");
			Assert.True(Active("Garage/lockedPanelFrame"));
			Run("click " + Garage + "BtnUnlock");
			Assert.Equal("This car will be available after 3 stars.", Text("Garage/lockedPanelFrame/economomyValue"));
			Run("click " + Garage + "BtnApplyPaintJob Paint/0");
			Assert.Equal("Unlock the car first.", Text("Garage/lockedPanelFrame/economomyValue"));
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Null(Pref("carPurchaseCount"));
			Run("key Escape", "key Escape", "click MainMenu/MenuScreenScript.BtnStageSelectScreen",
				"click areaBoardHolder/1/AreaSelectionScreen.BtnSelectMission 1/Scroll View/Content/4",
				"click areaBoardHolder/1/AreaSelectionScreen.BtnStartPoliceChaseLevel", "wait 0.1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.True(Active("Canvas/StageSelect"));
			Assert.Equal(0, Game.selectedMission);
		}
	}
}
