// The rules the jobs rest on, related cases grouped in one test each, run on the real scripts in the host's scenes.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	public class RuleTests : GameTest
	{
		/// <summary>
		/// Prefix for click commands aimed at garage buttons; the part after the dot names the
		/// button handler.
		/// </summary>
		const string Garage = "Canvas/Garage/GarageScreenScript.";

		/// <summary>
		/// Transform of the hero car in the running level; the endless test measures checkpoint
		/// distances from it.
		/// </summary>
		static Transform Car { get { return HeroCarProperty.instance.transform; } }

		[Fact]
		public void CarRecordLoadsEachFieldSavesItBackAndFillsDefaults()
		{
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen");
			GarageCarProperty car = GarageCarProperty.instance;
			// Reading the record against the asserts: the four digits after "ur" become
			// wheelsLockedID, the three after "c" become paintLockedID, then h, g, p and w carry
			// health, gear ratio, paint and wheel.
			car.LoadCarData(3, "ur0110c101h61.5g1.25p2w0.5");
			Assert.Equal(new[] { 0, 1, 1, 0 }, car.wheelsLockedID);
			Assert.Equal(new[] { 1, 0, 1 }, car.paintLockedID);
			Assert.Equal((61.5f, 1.25f, 2, 0.5f), (car.healthValue, car.gearValue, car.currentPaintID, car.currentWheelID));
			// The loaded values must also reach the car's entry in VelriNorCarSettings, found
			// through carSequenceIndex, which is one-based.
			VelriNorCarSettings.VelriNorCarSetting settings = VelriNorCarSettings.instance.velriNorCars[GameVariables.carSequenceIndex[3] - 1];
			Assert.Equal((61.5f, 1.25f, 2), (settings.currentHealth, settings.currentGearRatio, settings.currentColor));
			car.SaveCarData();
			// Saving writes the same string back under "heroCar" plus the car number, so a load
			// then a save round-trips.
			Assert.Equal("ur0110c101h61.5g1.25p2w0.5", Pref("heroCar3"));
			car.LoadCarData(5, "ur00c00h0g0p0w0");
			// A record with zero health and zero gear is stored with defaults filled in: health 60
			// and gear 1.75.
			Assert.Equal("ur00c00h60g1.75p0w0", Pref("heroCar5"));
			car.LoadCarData(4, Game.lockedCarString);
			// A locked car loads no paint locks and shows the lock button.
			Assert.Null(car.paintLockedID);
			Assert.True(Active("Garage/lockButton"));
		}

		[Fact]
		public void SaveStarValueKeepsOnlyABetterResult()
		{
			// Stars for stage 0, mission 4 are stored under "stars04". Saving 1 or 2 after a 2
			// changes neither that value nor totalStars; only the 3 raises both.
			Game.SaveStarValue(0, 4, 2);
			Assert.Equal((2, 2), (Game.LoadStarValue(0, 4), Game.totalStars));
			Game.SaveStarValue(0, 4, 1);
			Assert.Equal((2, 2), (Game.LoadStarValue(0, 4), Game.totalStars));
			Game.SaveStarValue(0, 4, 2);
			Assert.Equal((2, 2), (Game.LoadStarValue(0, 4), Game.totalStars));
			Game.SaveStarValue(0, 4, 3);
			Assert.Equal((3, 3), (Pref("stars04"), Game.totalStars));
			// A mission never saved reads as 0 stars.
			Assert.Equal(0, Game.LoadStarValue(0, 5));
			Assert.Equal(3, Game.LoadTotalStars());
		}

		[Fact]
		public void AchievementThresholdsAreReportedOnce()
		{
			// Counts ReportProgress lines in the log for one achievement id.
			int Reports(string id) => Log.Count(l => l.Contains("ReportProgress " + id + " "));
			// Each value sits one step below a threshold, so the first check must report nothing:
			// 99999 money, score 199, one failed level.
			Game.totalMoney = 99999;
			Game.endlessChaseScore = 199;
			Game.levelFailedCount = 1;
			Game.checkAndUnlockAcheivements();
			Assert.DoesNotContain(Log, l => l.Contains("ReportProgress"));
			// One more coin, score 200 and a second failure each cross a threshold. The later 5000
			// must not report "rich man" again, so every count stays at one.
			Game.AddMoneyToVault(1);
			Game.endlessChaseScore = 200;
			Game.levelFailedCount = 2;
			Game.checkAndUnlockAcheivements();
			Game.AddMoneyToVault(5000);
			Assert.Equal((1, 1, 1), (Reports(GPGSIds.achievement_rich_man), Reports(GPGSIds.achievement_no_boundations), Reports(GPGSIds.achievement_never_gonna_give_it_up)));
			// After a restart the log holds no earlier reports.
			Restart();
			Assert.Equal(0, Reports(GPGSIds.achievement_rich_man));
		}

		[Fact]
		public void GarageUpgradesStopAtTheCarsCaps()
		{
			Start("totalMoney", 20000);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen");
			int health = 0, speed = 0;
			// Clicks until the upgrade button hides; the limit of 20 keeps the loop from running
			// forever if it never does. Each upgrade has to be confirmed with BtnUpdateValues.
			for (; Active("Garage/healthButtonUpgrade") && health < 20; health++) Run("click " + Garage + "BtnUpgradeHealth", "click " + Garage + "BtnUpdateValues");
			for (; Active("Garage/speedButtonUpgrade") && speed < 20; speed++) Run("click " + Garage + "BtnUpgradeSpeed", "click " + Garage + "BtnUpdateValues");
			// Six health steps and five speed steps cost 11000 together, leaving 9000 of the
			// starting 20000.
			Assert.Equal((6, 5), (health, speed));
			Assert.Equal(20000 - 11 * 1000, Pref("totalMoney"));
			// An upgrade click past the cap charges nothing.
			Run("click " + Garage + "BtnUpgradeHealth", "click " + Garage + "BtnUpdateValues");
			Assert.Equal(9000, Pref("totalMoney"));
			// The saved record shows health at 80 after the capped upgrades, and the gear ratio is
			// checked to three decimals.
			Assert.StartsWith("ur0011111111c00111h80g", (string)Pref("heroCar0"));
			Assert.Equal(1.5f, GarageCarProperty.instance.gearValue, 3);
		}

		[Fact]
		public void ErrorPathsLockedCarNotEnoughCashNoVideoLockedMission()
		{
			// With 900 cash a speed upgrade is refused, and with mission 2 as the latest unlocked,
			// mission 4 cannot be started.
			Start("totalMoney", 900, "currentUnlockedMission", 2);
			Run("click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnUpgradeSpeed");
			Assert.Equal("You don't have enough cash. Get more cash?", Text("Garage/promptStoreFrame/economomyValue"));
			Assert.False(Active("Garage/promptUpgradeFrame"));
			Run("click " + Garage + "BtnAddStarsIntoInventory");
			Assert.True(Active("Garage/noVideoAdsPopUp"));
			Assert.Equal("No video is available right now. Please try again later.", Text("Garage/noVideoAdsPopUp/economomyValue"));
			// The two Escapes close the store prompt and the no-video popup. BtnRightPressed moves
			// to a car that is still locked, so pressing play opens the locked panel.
			Run("key Escape", "key Escape", "click " + Garage + "BtnRightPressed", "click " + Garage + "BtnPlayGame");
			Assert.True(Active("Garage/lockedPanelFrame"));
			Run("click " + Garage + "BtnUnlock");
			Assert.Equal("This car will be available after 3 stars.", Text("Garage/lockedPanelFrame/economomyValue"));
			// Applying paint to a locked car is refused with its own message, and no purchase is
			// counted.
			Run("click " + Garage + "BtnApplyPaintJob Paint/0");
			Assert.Equal("Unlock the car first.", Text("Garage/lockedPanelFrame/economomyValue"));
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Null(Pref("carPurchaseCount"));
			// Mission 4 lies past the unlocked one, so starting it leaves the menu scene loaded,
			// keeps the stage select screen and its music, and leaves selectedMission at 0.
			Run("key Escape", "key Escape", "click MainMenu/MenuScreenScript.BtnStageSelectScreen",
				"click areaBoardHolder/1/AreaSelectionScreen.BtnSelectMission 1/Scroll View/Content/4",
				"click areaBoardHolder/1/AreaSelectionScreen.BtnStartPoliceChaseLevel", "wait 0.1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.True(Active("Canvas/StageSelect") && Find("AudioManager/mainMenuMusic").GetComponent<AudioSource>().isPlaying);
			Assert.Equal(0, Game.selectedMission);
		}

		[Fact]
		public void StarRatingNeedsBothHealthAndTimeForThree()
		{
			Play(0, 4);
			// Sets health as a fraction of the maximum and sets the elapsed time by taking seconds
			// away from the level time, then returns the rating.
			int Rating(float health, float seconds)
			{
				DamageReceiver.instance.floatCurrentHealth = health * DamageReceiver.instance.floatMaxHealth;
				GameTimer.instance.currentTime = GameTimer.instance.timeForLevel - seconds;
				return LevelProperty.instance.ComputePlayerRating();
			}
			Assert.Equal(3, Rating(1f, 10));
			// 35 seconds is the complete time the level reports. At 80% health, 34.99 s still
			// earns 3 stars and 35 s drops to 2. At 78% health the rating is one lower: 2 when
			// quick, 1 when slow.
			Assert.Equal(3, Rating(0.8f, 34.99f));
			Assert.Equal(2, Rating(0.8f, 35));
			Assert.Equal(35f, LevelProperty.instance.GetLevelCompleteTime);
			Assert.Equal(2, Rating(0.78f, 10));
			Assert.Equal(1, Rating(0.78f, 35));
		}

		[Fact]
		public void ResultPaysAndUnlocksByOutcome()
		{
			// Prefs carry over between the plays in this test. Finishing mission 0 pays 500,
			// unlocks the chase and mission 1, and stores 3 stars.
			Play(0, 0, "currentUnlockedMap", 0);
			Run("trigger GateTrigger Checkpoint", "wait 7");
			Assert.Equal((500, 1, 1, 3), (Pref("totalMoney"), Pref("missionChaseUnlocked"), Pref("currentUnlockedMission"), Pref("stars00")));

			Play(0, 6, "currentUnlockedMap", 0, "currentUnlockedMission", 13, "maxLevelsMap0", 13);
			// A near miss pays 50, then a crash at force 600 fails mission 6. Money is 550, no
			// stars are saved and the unlocked mission stays 13.
			Run("trigger NearMiss TrafficCar0/Car_Body", "collide Car07(Clone) TrafficCar0 600", "wait 1.2");
			Assert.Equal((550, 13, 2), (Pref("totalMoney"), Pref("currentUnlockedMission"), Pref("gamesPlayed")));
			Assert.Equal("50 $", Text("GameOver/cashEarnedText"));	// what was paid, no mission payout
			Assert.Null(Pref("stars06"));

			Play(0, 13, "currentUnlockedMap", 0);
			// Three hits on the pursuit car finish mission 13. Since maxLevelsMap0 is 13, this is
			// map 0's last mission: it pays 2000, unlocks map 1, sets the unlocked mission back to
			// 0 and moves the selection to stage 1, mission 0.
			for (int hit = 0; hit < 3; hit++) Run("collide Car07(Clone) PursuitCar 15");
			Run("wait 7");
			Assert.Equal((2550, 1, 0, 13), (Pref("totalMoney"), Pref("currentUnlockedMap"), Pref("currentUnlockedMission"), Pref("maxLevelsMap0")));
			Assert.Equal((1, 0), (Game.selectedStage, Game.selectedMission));

			// With map 1 already unlocked, finishing mission 4 on map 0 leaves the unlocked
			// mission at 3, equal to maxLevelsMap1, and maxLevelsMap0 at 13.
			Play(0, 4, "currentUnlockedMap", 1, "maxLevelsMap0", 13, "maxLevelsMap1", 3);
			Run("trigger GateTrigger Checkpoint", "wait 7");
			Assert.Equal((3, 13), (Pref("currentUnlockedMission"), Pref("maxLevelsMap0")));
		}

		[Fact]
		public void TimerBlinksUnderFiveSecondsStopsWhenTimeIsAddedAndEndsAtZero()
		{
			Play(0, 14);
			// In endless mode the blinking starts between 24.5 s and 25.5 s in. The fill colour is
			// one of two reds because the blink switches between them.
			Run("wait 24.5");
			Assert.False(GameTimer.instance.IsInvoking("TimerBlink"));
			Run("wait 1");
			Assert.True(GameTimer.instance.IsInvoking("TimerBlink"));
			Assert.Contains(Find("Timer Stub/timeFillImage").GetComponent<Image>().color, new[] { Color.red, new Color(0.627451f, 0, 0) });
			// A checkpoint adds time, which stops the blinking.
			Run("trigger GateTrigger Checkpoint", "wait 0.1");
			Assert.False(GameTimer.instance.IsInvoking("TimerBlink"));

			Play(0, 4);
			// Mission 4 runs out after 60 s. The text shows "0" and the state is GameOver at once,
			// but the game-over panel only appears about 1.6 s later.
			Run("wait 60.2");
			Assert.Equal("0", Text("Timer Stub/timerText"));
			Assert.Equal(GameState.GameOver, Game.gameState);
			Assert.False(Active("Canvas/GameOver"));
			Run("wait 1.6");
			Assert.Equal("YOU RAN OUT OF TIME.", Text("GameOver/Message Stub/messageText"));
		}

		[Fact]
		public void EndlessDropsAddTimeCappedAtTwentyAndMoveTheCheckpointWithinTheRing()
		{
			Play(0, 14);
			Transform ck = Find("Checkpoint").transform;
			// Each drop resets timeForLevel to the time left plus min(10 + drop, 20): drop 3 adds
			// 13, and drop 11 adds 20. The next checkpoint lies 50–225 units away for drops 1–2,
			// 150–350 for drops 3–9 and 250–600 after that. The police car starts chasing from
			// drop 3.
			for (int drop = 1; drop <= 11; drop++) {
				float left = GameTimer.instance.currentTime;
				Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint");
				Assert.Equal(left + System.Math.Min(10 + drop, 20), GameTimer.instance.timeForLevel, 3);
				float from = drop > 9 ? 250 : drop > 2 ? 150 : 50, to = drop > 9 ? 600 : drop > 2 ? 350 : 225;
				Assert.InRange(Vector3.Distance(Car.position, ck.position), from, to);
				Assert.Equal(drop >= 3, Find("PoliceCar1").GetComponent<PoliceCarController>().playOnStart);
			}
			Assert.Equal("x11", Text("Checkpoint Stub/checkpointLabel"));
		}

		[Fact]
		public void DamageNeedsAHardEnoughHitAndPausesForTheTimeout()
		{
			Play(0, 6);
			float Health() => DamageReceiver.instance.floatCurrentHealth;
			// A hit at force 13 does no damage. A hit at 100 straight after the first one is also
			// ignored, because the damage timeout is still running.
			Run("collide Car07(Clone) TrafficCar1 13");
			Assert.Equal(50f, Health());
			Run("collide Car07(Clone) TrafficCar1 100");
			Assert.Equal(50f, Health());
			// Once 5 s have passed, a hit at 100 takes 10 health; 5.1 s later the health slider
			// has faded out.
			Run("wait 5", "collide Car07(Clone) TrafficCar1 100");
			Assert.Equal(40f, Health(), 3);
			Run("wait 5.1");
			Assert.Equal(0f, Find("HUD/healthSlider").GetComponent<CanvasGroup>().alpha);
			// Hitting the dustbin does no damage at any force.
			Run("collide Car07(Clone) Dustbin 100");
			Assert.Equal(40f, Health(), 3);
		}

		[Fact]
		public void ResumeCountsDownThreeTwoOneBeforePlayGoesOn()
		{
			Play(0, 4);
			// Resuming counts down 3, 2, 1 every 0.7 s, using counterColors from the last entry to
			// the first. Time stays frozen, so the timer text does not change, and timeScale
			// returns to 1 once the label hides.
			Run("wait 1", "key Escape", "click Pause/PauseScreen.BtnResumeGame");
			Text label = Find("HUD/resumeTimeLabel").GetComponent<Text>();
			Color[] colors = HudScreen.instance.counterColors;
			string timer = Text("Timer Stub/timerText");
			Assert.Equal(("3", colors[2], 0f), (label.text, label.color, Time.timeScale));
			Run("wait 0.7");
			Assert.Equal(("2", colors[1], 0f), (label.text, label.color, Time.timeScale));
			Run("wait 0.7");
			Assert.Equal(("1", colors[0], timer), (label.text, label.color, Text("Timer Stub/timerText")));
			Run("wait 0.7");
			Assert.False(Active("HUD/resumeTimeLabel"));
			Assert.Equal(1f, Time.timeScale);

			Play(0, 0);
			// In mission 0, pausing at 1.1 s and resuming hides the label after 3 s, yet timeScale
			// stays 0.
			Run("wait 1.1", "key Escape", "click Pause/PauseScreen.BtnResumeGame", "wait 3");
			Assert.False(Active("HUD/resumeTimeLabel"));
			Assert.Equal(0f, Time.timeScale);
		}

		[Fact]
		public void PoliceAndPursuitPathSearchAvoidsADeadEndAndTakesTheShorterRoute()
		{
			Play(0, 5);
			// Waypoints sit on a grid with z shifted by 1000. From A, the route C–D–G is
			// 100+200+100 = 400 units long and E–F–G is 600, while B leads nowhere.
			VehicleWaypoint Point(string name, float x, float z)
			{
				VehicleWaypoint p = new GameObject(name).AddComponent<VehicleWaypoint>();
				p.transform.position = new Vector3(x, 0, 1000 + z);
				return p;
			}
			VehicleWaypoint a = Point("A", 0, 0), deadEnd = Point("B", 100, 0), c = Point("C", 0, 100), d = Point("D", 200, 100), goal = Point("G", 200, 0),
				e = Point("E", 0, -200), f = Point("F", 200, -200);
			void Link(VehicleWaypoint p, params VehicleWaypoint[] near) { p.surroundingPoints = near; }
			Link(a, deadEnd, c, e); Link(deadEnd, a); Link(c, a, d); Link(d, c, goal); Link(goal, d, f); Link(e, a, f); Link(f, e, goal);
			AllWayPoints.allWPStatic = new[] { a, deadEnd, c, d, goal, e, f };

			NewChaseFollowAI cop = Find("PoliceCar1").GetComponent<NewChaseFollowAI>();
			cop.target = goal.transform;
			cop.pos = a.position;
			cop.getNextTargetPoint();
			// The police AI keeps its next point in the private field targetPoint, read here
			// through reflection. The cost of 400 at A and the 9999999 at the dead end show the
			// shorter route was chosen.
			Assert.Equal(c.position, (Vector3)typeof(NewChaseFollowAI).GetField("targetPoint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cop));
			Assert.Equal((400f, 9999999f), (a.hCost, deadEnd.hCost));

			NewPursuitFollowAI pursuit = Find("PursuitCar").GetComponent<NewPursuitFollowAI>();
			// The pursuit AI starts just off A and links the route through childPoint: C, then D,
			// then G.
			pursuit.transform.position = a.position + new Vector3(2, 0, 1);
			pursuit.target = goal;
			pursuit.getNextTargetPoint();
			Assert.Equal((c, d, goal), (pursuit.targetPoint, c.childPoint, d.childPoint));
		}

		[Fact]
		public void BackKeyClosesTheTopmostLayerFirst()
		{
			// On the main menu Escape opens the quit dialog and a second Escape closes it. After
			// that, each Escape closes only the topmost popup or panel, then the screen, back to
			// the menu.
			Run("key Escape");
			Assert.True(Active("Canvas/Quit"));
			Run("key Escape", "click MainMenu/MenuScreenScript.BtnGarageScreen", "click " + Garage + "BtnUpgradeSpeed", "click " + Garage + "BtnAddStarsIntoInventory");
			Run("key Escape");
			Assert.True(!Active("Garage/promptStoreFrame") && Active("Garage/noVideoAdsPopUp"));
			Run("key Escape");
			Assert.True(Active("Canvas/Garage") && !Active("Garage/noVideoAdsPopUp"));
			Run("key Escape", "click MainMenu/MenuScreenScript.BtnStoreScreen", "click Store/StoreScreenScript.ButtonWatchVideoAd", "key Escape");
			Assert.True(Active("Canvas/Store") && !Active("Store/noVideoAdsPopUp"));
			Run("key Escape", "click MainMenu/MenuScreenScript.BtnLeaderboardScreen", "click Leaderboard/LeaderboardScreen.BtnEditNameLeaderboard", "key Escape");
			Assert.True(Active("Canvas/Leaderboard") && !Active("Leaderboard/Edit"));
			Run("key Escape");
			Assert.True(Active("Canvas/MainMenu") && !Active("Canvas/Quit"));

			// In a mission, Escape pauses. After a crash ends the game, Escape first closes the
			// get-more-cash panel, then the game-over screen; the last Escape loads the main menu.
			Play(0, 6, "gamesPlayed", 9);
			Run("key Escape");
			Assert.True(Active("Canvas/Pause"));
			Run("click Pause/PauseScreen.BtnResumeGame", "wait 2.2", "collide Car07(Clone) TrafficCar0 600", "wait 1.1",
				"click GameOver/GameoverScreen.ButtonGetMoreCash", "key Escape");
			Assert.True(!Active("Canvas/Review") && Active("GameOver/getMoreCashPanel"));
			Run("key Escape");
			Assert.True(Active("Canvas/GameOver") && !Active("GameOver/getMoreCashPanel"));
			Run("key Escape", "wait 0.1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}
}
