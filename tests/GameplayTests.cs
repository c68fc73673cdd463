// The gameplay jobs: missions driven through the host's commands (taps, keys, axes, waits, contacts),
// asserting what the player sees or what is saved.
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GameHost;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Drives whole missions through host command lines and checks scene objects, saved PlayerPrefs
	/// and log lines. Each Play reboots the app (static fields and services reset) on the same
	/// per-test PlayerPrefs file, then picks a stage and mission and taps past the intro. Several
	/// Play calls in one test therefore start fresh scenes but keep whatever earlier missions
	/// saved. Unless a test passes its own currentUnlockedMap, Play saves 2 so that stage select is
	/// reachable. Car and Gap look up the hero car each time they are read, so they follow
	/// whichever mission was loaded last.
	/// </summary>
	public class GameplayTests : GameTest
	{
		/// <summary>
		/// Read again on every use, so after a second Play in the same test it returns the newly
		/// spawned car, not the wrecked one.
		/// </summary>
		static Transform Car { get { return HeroCarProperty.instance.transform; } }

		/// <summary>
		/// Straight-line distance in world units from the object at a host path to the hero car;
		/// Find fails the test if the path names no object.
		/// </summary>
		static float Gap(string a) { return Vector3.Distance(Find(a).transform.position, Car.position); }

		[Fact]
		public void GarageTutorialAfterTheThirdTutorialLevel()
		{
			// With only stage 0 open and mission index 2 as the furthest unlocked, the app behaves
			// as it does for a player finishing the third tutorial mission.
			Play(0, 2, "currentUnlockedMap", 0, "currentUnlockedMission", 2);
			// A single gate pass completes this mission; the 6 s wait lets the game-over screen
			// finish appearing.
			Run("trigger GateTrigger Checkpoint", "wait 6");
			Assert.True(Active("GameOver/blackShade") && Find("GameOver/garageBtn").GetComponent<UIScaleEffect>().enabled);
			// The menu and restart exits are hidden, which leaves the pulsing garage button as the
			// only way on.
			Assert.False(Active("GameOver/mainMenuButton") || Active("GameOver/restartButton"));
			Run("click GameOver/GameoverScreen.ButtonGarageScreen", "wait 1");
			Assert.True(Active("Canvas/Garage") && Active("Garage/blockImage"));
			Assert.Equal("Here is 3000$ to upgrade your car. Collect it!", Text("Garage/tutorialCoinsFrame/economomyValue"));
			Run("click Garage/GarageScreenScript.TutorialADDCoins");
			// The saved total is 3300, which is 300 more than the 3000 the frame hands out, so
			// something had already been saved before the tap. The assertion fixes the sum, not
			// where the 300 came from.
			Assert.Equal(3300, Pref("totalMoney"));
			Assert.False(Active("Garage/tutorialCoinsFrame"));
			// Each round opens the speed prompt and confirms it. The block image only clears after
			// the third round.
			for (int step = 0; step < 3; step++)
				Run("click Garage/GarageScreenScript.BtnUpgradeSpeed", "click Garage/GarageScreenScript.BtnUpdateValues");
			Assert.False(Active("Garage/blockImage"));
			Assert.True(Find("Garage/btnBack").GetComponent<UIScaleEffect>().enabled);
			// Key spelled as the game stores it.
			Assert.Equal(1, Pref("garageVisted"));
		}

		[Fact]
		public void MissionLoadsMapCarAndIntroThenStarts()
		{
			// Goes through stage select without Play and stops before any tap, so the intro can be
			// checked in its first state.
			Start("currentUnlockedMission", 4);
			Run("click MainMenu/MenuScreenScript.BtnPlayGame", "click areaBoardHolder/1/AreaSelectionScreen.BtnSelectMission 1/Scroll View/Content/5", "wait 0.6");
			Assert.True(Active("AllWayPoints") && Active("MapProperty") && Active("Checkpoint"));
			// Where the car spawns for this mission.
			Assert.Equal(new Vector3(0, 0, -30), Car.position);
			Assert.Equal(GameState.Ready, Game.gameState);
			Assert.False(Active("Canvas/Loading") || Active("HUD/Rivet"));
			Assert.True(Active("Dialogue/characterLana"));
			// Before the tap the dialogue box does not yet hold the full line.
			Assert.NotEqual(GameVariables.levelStartDialogue[4], Text("Dialogue/Dialogue Text"));
			Run("tap");
			// One tap completes the line.
			Assert.Equal(GameVariables.levelStartDialogue[4], Text("Dialogue/Dialogue Text"));
			Run("wait 5");
			// Still Ready 5 s after the tap and Running by 10 s, so the start happens somewhere in
			// that window.
			Assert.Equal(GameState.Ready, Game.gameState);
			Run("wait 5");
			Assert.Equal(GameState.Running, Game.gameState);
			Assert.True(Find("CameraRig").GetComponent<CameraControl>().enabled && Active("HUD/Rivet") && Active("HUD/Arrow"));
			// The side buttons are fading out: alpha lies strictly between fully hidden and fully
			// shown.
			Assert.InRange(Find("HUD/SideButtons").GetComponent<CanvasGroup>().alpha, 0.1f, 1f);
			Run("wait 5");
			Assert.False(Active("HUD/SideButtons"));
		}

		/// <summary>
		/// Mission 4 is a single-checkpoint mission, so nothing ends the run while the car drives.
		/// </summary>
		[Fact]
		public void DrivingMovesTheCarAndTheHudFollows()
		{
			Play(0, 4);
			Run("hold Vertical 1", "wait 3");
			// Full throttle for 3 s takes the car from z = -30 past z = -10, more than 20 units
			// forward.
			Assert.True(Car.position.z > -10, "car at " + Car.position);
			Assert.InRange(int.Parse(Text("HUD/speedLabel")), 30, 60);
			Vector2 blip = Find("Blips/DestinationBlip").GetComponent<RectTransform>().localPosition;
			// The destination blip sits off-centre but within 64 units of the minimap centre; the
			// extra 0.01 absorbs float rounding.
			Assert.True(blip.magnitude > 0 && blip.magnitude <= 64.01f, "blip at " + blip);
			Run("hold Horizontal 1", "wait 1");
			// eulerAngles.y lies in 0–360, so a right turn reads as a small positive angle. A left
			// turn would wrap to near 360 and fail the range.
			Assert.InRange(Car.eulerAngles.y, 5f, 180f);
			Assert.NotEqual(Quaternion.identity, Find("HUD/Arrow").transform.rotation);
		}

		[Fact]
		public void CheckpointsOnePointProgressiveAndPointsThenPursuit()
		{
			// In mission 4 the first gate pass ends the mission.
			Play(0, 4);
			Run("trigger GateTrigger Checkpoint");
			Assert.Equal(GameState.GameOver, Game.gameState);

			// Mission 3 moves the checkpoint along its points. Each pass is a trigger followed by
			// a leave, like a car entering and exiting the gate.
			Play(0, 3);
			Transform ck = Find("Checkpoint").transform;
			Assert.Equal(Find("CheckPoints/Point1").transform.position, ck.position);
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint");
			Assert.Equal(Find("CheckPoints/Point2").transform.position, ck.position);
			Assert.True(Find("PoliceCar1").GetComponent<PoliceCarController>().playOnStart);
			// The third trigger, after two full passes, ends the mission.
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint", "trigger GateTrigger Checkpoint");
			Assert.Equal(GameState.GameOver, Game.gameState);

			// Mission 5: after two passes the checkpoint stands on Point3. The third trigger hides
			// it and points the destination arrow at the pursuit car, and the mission keeps
			// running.
			Play(0, 5);
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint", "trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint");
			Assert.Equal(Find("CheckPoints/Point3").transform.position, Find("Checkpoint").transform.position);
			Run("trigger GateTrigger Checkpoint");
			Assert.False(Active("Checkpoint"));
			Assert.Equal(Find("PursuitCar").transform, DestinationPointer.instance.target);
			Assert.Equal(GameState.Running, Game.gameState);
		}

		[Fact]
		public void PoliceWaitChaseBumpHitAndTheOlderCopStopsAtCarStop()
		{
			// Mission 9 has two police cars and an older follower car. The first second checks
			// which of them move before the gate is passed.
			Play(0, 9);
			Transform cop = Find("PoliceCar1").transform, old = Find("FollowAICar").transform;
			Vector3 copAt = cop.position;
			float oldGap = Gap("FollowAICar");
			AudioSource siren = Find("PoliceCar1/sirenSound").GetComponent<AudioSource>();
			Run("wait 1");
			Assert.True(siren.isPlaying);
			Assert.Equal(copAt, cop.position);
			// The follower has closed more than 5 units on the hero while the police car has not
			// moved.
			Assert.True(Gap("FollowAICar") < oldGap - 5);
			Assert.False(Find("Blips/CopBlip1").GetComponent<Image>().enabled);
			// Passing the gate releases PoliceCar1; its blip then shows and tracks it.
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint", "wait 2");
			Assert.Equal(cop, Find("Blips/CopBlip1").GetComponent<Blip>().target);
			Assert.True(Find("Blips/CopBlip1").GetComponent<Image>().enabled);
			Assert.True(Gap("PoliceCar1") < Vector3.Distance(copAt, Car.position) - 5);
			PoliceCarController behind = cop.GetComponent<PoliceCarController>();
			Assert.Equal(Maps.WP[0, 2].position, behind.targetPointChase);	// a building hides the hero: the road's next waypoint
			PoliceCarController ahead = Find("PoliceCar2").GetComponent<PoliceCarController>();
			Run("hold Vertical 1");
			// Drives forward frame by frame until PoliceCar2 notices the hero. The 600-frame cap
			// keeps the test from looping forever.
			for (int frame = 0; frame < 600 && !ahead.heroCarNearBy; frame++) Commands.Frame();
			Assert.InRange(Gap("PoliceCar2"), 5f, 80f);
			Assert.InRange(Vector3.Distance(behind.targetPointChase, Car.position), 0f, 30f);	// in sight: it closes in
			// Throttle is released first, so the knock-back measured next comes from the collision
			// alone.
			Run("hold Vertical 0", "collide PoliceCar1 Car07(Clone) 20");
			Assert.True(DamageReceiver.instance.HealthDamageRatio < 0.9f);
			// The hit is counted on the police car as well as on the hero's health.
			Assert.True(cop.GetComponent<PoliceCarController>().hitCounter > 0);
			Assert.InRange(Vector3.Dot(behind.rb.velocity, (cop.position - Car.position).normalized), 1f, 20f);	// knocked back, away from the hero
			cop.GetComponent<NewChaseFollowAI>().target = Maps.WP[0, 1].transform;	// a target with no Rigidbody
			Run("wait 0.5");
			Assert.Equal(Maps.WP[0, 1].position, behind.targetPointChase);
			Run("trigger OtherCarDetection CarStop");
			// The car-stop trigger halts the follower's AI at once. After the trigger is left, the
			// AI is back on within 3.1 s.
			Assert.False(old.GetComponent<FollowAI>().enabled);
			Run("leave OtherCarDetection CarStop", "wait 3.1");
			Assert.True(old.GetComponent<FollowAI>().enabled);
			// Touching terrain leaves acceleration on; touching another car stops it.
			Run("trigger FollowAICar/RotationHandler Terrain", "wait 0.5");
			Assert.False(old.GetComponent<VehicleParent>().STOP_ACCELERATION);
			Run("trigger FollowAICar/RotationHandler PoliceCar2");
			Assert.True(old.GetComponent<VehicleParent>().STOP_ACCELERATION);
			// Music is toggled off from the pause screen. The siren is silent once the resume
			// delay has run out.
			Run("key Escape", "click Pause/PauseScreen.ToggleMusicButton", "click Pause/PauseScreen.BtnResumeGame", "wait 3.3");
			Assert.False(siren.isPlaying);
		}

		[Fact]
		public void RammingWrecksThePursuitCarAndEndlessRespawnsIt()
		{
			// Mission 9 at index 8 is a pursuit mission. The pursuit car is already driving its
			// route 2 s in.
			Play(0, 8);
			Vector3 from = Find("PursuitCar").transform.position;
			Run("wait 2");
			Assert.True(Find("PursuitCar").transform.position.z > from.z + 10);
			NewPursuitFollowAI route = Find("PursuitCar").GetComponent<NewPursuitFollowAI>();
			// Step3 is given two known waypoints as options, so the route it picks can be checked.
			Find("PursuitPath/Step3").GetComponent<pursuitSetOfWayPoints>().pointOptions = new[] { Maps.WP[3, 0], Maps.WP[2, 3] };
			// Runs up to 2400 frames until the pursuit car heads for one of the two options.
			for (int frame = 0; frame < 2400 && route.target != Maps.WP[3, 0] && route.target != Maps.WP[2, 3]; frame++) Commands.Frame();
			Run("wait 0.1");
			PoliceCarController car = route.GetComponent<PoliceCarController>();
			Assert.Equal((Maps.WP[2, 3], car.maxSpeed / 2), (route.target, car.targetSpeed));	// the last option, behind: it slows to turn
			Run("collide Car07(Clone) PursuitCar 15");
			// One ram leaves 2/3 of the health bar, so the third ram wrecks the car.
			Assert.Equal(2f / 3, Find("PursuitCar/HealthBar/healthSlider").GetComponent<Slider>().value, 3);
			Run("collide Car07(Clone) PursuitCar 15", "collide Car07(Clone) PursuitCar 15");
			Assert.True(Find("PursuitCar/Explosion").GetComponent<ParticleSystem>().isPlaying);
			Run("wait 6");
			// Mission index 8 is shown as mission 9.
			Assert.Equal("Mission 9 Accomplished !", Text("GameOver/gameOverText"));

			// The endless mission of stage 1: wrecking the pursuit car brings it back instead of
			// ending the run.
			Play(1, 14);
			Run("wait 1");
			float timeLeft = GameTimer.instance.currentTime;
			for (int hit = 0; hit < 3; hit++) Run("collide Car07(Clone) PursuitCar 15");
			Run("wait 0.6");
			PoliceCarController target = Find("PursuitCar").GetComponent<PoliceCarController>();
			// Three rams later it is not left exploded: its health reads 2 and it sits within 5
			// units of a route waypoint.
			Assert.Equal((2f, false), (target.healthPursuitCar, target.carExploded));
			Assert.Contains(AllWayPoints.allWPStatic, p => Vector3.Distance(p.position, target.transform.position) < 5);
			// The timer has gained more than 40 s, even though at least 0.6 s passed during the
			// rams.
			Assert.True(GameTimer.instance.currentTime > timeLeft + 40);
			Assert.NotEqual("0", Text("Money Stub/moneyLabel"));
		}

		[Fact]
		public void TrafficStartsAtItsTriggerAndNearMissesPayCombos()
		{
			Play(0, 6);
			// Only TrafficCar0 starts with the mission. TrafficCar1 waits for its trigger.
			Vector3 first = Find("TrafficCar0").transform.position, second = Find("TrafficCar1").transform.position;
			Run("wait 1");
			Assert.True(Find("TrafficCar0").transform.position.z > first.z + 5);
			Assert.Equal(second, Find("TrafficCar1").transform.position);
			// The hero's front detection reaching the trigger controller starts TrafficCar1 and
			// switches the controller off.
			Run("trigger FrontDetection TrafficTriggerController", "wait 1");
			Assert.False(Active("TrafficTriggerController"));
			Assert.True(Find("TrafficCar1").transform.position.z > second.z + 5);
			Assert.Equal(20, Find("TrafficCar0").GetComponent<Rigidbody>().velocity.magnitude, 2);	// its waypoint's speed, reached
			Run("trigger NearMiss TrafficCar0/Car_Body", "leave NearMiss TrafficCar0/Car_Body");
			// A single near miss pays 50.
			Assert.Equal("50", Text("Money Stub/moneyLabel"));
			Assert.True(Active("NearMissUI"));
			// The 2.3 s wait lets the first combo end before three more near misses. The last one
			// is entered but not left.
			Run("wait 2.3", "trigger NearMiss TrafficCar0/Car_Body", "leave NearMiss TrafficCar0/Car_Body", "trigger NearMiss TrafficCar0/Car_Body",
				"leave NearMiss TrafficCar0/Car_Body", "trigger NearMiss TrafficCar0/Car_Body");
			// The money label goes from 50 to 350, so those three near misses paid 300 together.
			Assert.Equal(("350", "+ $350"), (Text("Money Stub/moneyLabel"), Text("HUD/animatedMoneyTween/animatedMoneyLabel")));
			Run("collide Car07(Clone) Dustbin 20");
			// Hitting a dustbin costs no health.
			Assert.Equal(1f, DamageReceiver.instance.HealthDamageRatio);
		}

		[Fact]
		public void AHardHitWrecksTheCarAndEndsTheMission()
		{
			// The saved record for car 0 sets the hero car used in this mission.
			Play(0, 6, "heroCar0", "ur0011111111c00111h14g2p0w0");
			AudioSource menuMusic = Find("AudioManager/mainMenuMusic").GetComponent<AudioSource>();
			Find("AudioManager/gameOverTimeUpSound").GetComponent<AudioSource>().clip.length = 9;	// unlike the crash sound's 2 s
			Run("collide Car07(Clone) TrafficCar0 20");
			// One hit at 20 takes half the health and shows the health bar fully.
			Assert.Equal(0.5f, DamageReceiver.instance.HealthDamageRatio);
			Assert.Equal(1f, Find("HUD/healthSlider").GetComponent<CanvasGroup>().alpha);
			// Waits 5.1 s before the second hit, which brings health to zero and plays the hero
			// car's explosion.
			Run("wait 5.1", "collide Car07(Clone) TrafficCar0 20");
			Assert.Equal(0f, DamageReceiver.instance.HealthDamageRatio);
			Assert.True(Find("Car07(Clone)/explosionHeroCar").GetComponent<ParticleSystem>().isPlaying);
			Run("wait 1.1");
			Assert.Equal("YOU GOT WASTED.", Text("GameOver/Message Stub/messageText"));
			Transform message = Find("GameOver/Message Stub").transform;
			// The message starts below full scale and grows to 1 within the next 2 s.
			Assert.True(message.localScale.x < 1, "the message grows in");
			Assert.Equal("Mission 7 Failed !", Text("GameOver/gameOverText"));
			// Menu music is still silent 1.1 s after the wreck and has started 2 s later.
			Assert.False(menuMusic.isPlaying);
			Run("wait 2");
			Assert.True(menuMusic.isPlaying);
			Assert.Equal(1f, message.localScale.x, 3);
			UITweenScale grow = message.GetComponent<UITweenScale>();
			int grown = 0;
			grow.onFinished = new UnityEngine.Events.UnityEvent();
			grow.onFinished.AddListener(() => grown++);
			Run("click GameOver/Message Stub/UITweenScale.PlayForwardDelayed", "wait 2");
			Assert.Equal(1, grown);	// once, not again at every later step
		}

		/// <summary>
		/// Endless runs show a countdown and a separate count-up label side by side.
		/// </summary>
		[Fact]
		public void EndlessTimerCountsBothWaysTakesExtraTimeAndRunsOut()
		{
			Play(0, 14);
			Run("wait 1");
			// One second in, the countdown reads 29 and the count-up reads 1.
			Assert.Equal("29", Text("Timer Stub/timerText"));
			Assert.Equal("1", Text("EndlessTimer Stub/endlesstimerLabel"));
			Run("wait 25.5", "trigger GateTrigger Checkpoint");
			Assert.Equal("x1", Text("Checkpoint Stub/checkpointLabel"));
			// A gate pass raises the checkpoint count to x1 and shows the time bonus.
			Assert.Equal("+ 20s", Text("HUD/addTimerTween/addTimerLabel"));
			Run("wait 1");
			Assert.Equal("13", Text("Timer Stub/timerText"));
			Run("wait 15");
			// The run ends within the next 15 s. The leaderboard appears between 0 s and 1.6 s
			// after that.
			Assert.Equal(GameState.GameOver, Game.gameState);
			Assert.False(Active("Canvas/Leaderboard"));
			Run("wait 1.6");
			Assert.True(Active("Canvas/Leaderboard"));
		}

		[Fact]
		public void PauseFreezesTheMissionAndResumeOrMenuLeaveIt()
		{
			Play(0, 4);
			Run("wait 1", "click HUD/HudScreen.ButtonPauseGame");
			Assert.True(Active("Canvas/Pause") && !Active("Canvas/HUD"));
			// Pausing stops time itself, so the timer text stays the same over the 2 s wait.
			Assert.Equal((GameState.Paused, 0f), (Game.gameState, Time.timeScale));
			Assert.Equal(Text("Timer Stub/timerText"), Text("Pause/timeValue"));
			string shown = Text("Timer Stub/timerText");
			Run("wait 2");
			Assert.Equal(shown, Text("Timer Stub/timerText"));
			// Resuming only returns to Running and time scale 1 after a delay that fits within 2.2
			// s.
			Run("click Pause/PauseScreen.BtnResumeGame", "wait 2.2");
			Assert.Equal((GameState.Running, 1f), (Game.gameState, Time.timeScale));
			Assert.True(Active("Canvas/HUD") && !Active("Canvas/Pause"));
			Run("key Escape");
			Assert.True(Active("Canvas/Pause"));
			Run("click Pause/PauseScreen.BtnResumeGame", "wait 2.2");
			// Losing focus opens the pause screen just as the button or Escape does.
			Host.Focus(false);
			Assert.True(Active("Canvas/Pause"));
			// A pause 0.5 s after resuming still holds 2.2 s later.
			Run("click Pause/PauseScreen.BtnResumeGame", "wait 0.5", "click HUD/HudScreen.ButtonPauseGame", "wait 2.2");
			Assert.Equal((GameState.Paused, 0f), (Game.gameState, Time.timeScale));
			Run("click Pause/PauseScreen.BtnMainMenu", "wait 0.1");
			// Leaving for the main menu puts the time scale back to 1.
			Assert.Equal(("MainMenu", 1f), (Application.loadedLevelName, Time.timeScale));
		}

		[Fact]
		public void MissionResultShowsStarsPaysUnlocksAndOffersVideoAdsAndNext()
		{
			// Mission index 4 as the furthest unlocked one, so completing it unlocks index 5.
			Play(0, 4, "currentUnlockedMap", 0, "currentUnlockedMission", 4);
			Chartboost.SupplyInterstitialForTest();
			Find("AudioManager/gameOverTimeUpSound").GetComponent<AudioSource>().clip.length = 9;	// unlike the success sound's 2 s
			Run("wait 1", "trigger GateTrigger Checkpoint", "wait 7.5");
			Assert.True(Find("AudioManager/mainMenuMusic").GetComponent<AudioSource>().isPlaying);
			Assert.True(Active("Canvas/GameOver"));
			Assert.Equal("Mission 5 Accomplished !", Text("GameOver/gameOverText"));
			Assert.True(Active("GameOver/Stars/Star3"));
			// Stars are saved per stage and mission as "stars" plus both digits. Three stars,
			// money 2000 and unlocked mission 5 follow from this single run.
			Assert.Equal((3, 3, 2000, 5), (Pref("stars04"), Pref("totalStars"), Pref("totalMoney"), Pref("currentUnlockedMission")));
			Assert.True(Logged("[Chartboost] interstitial at Home Screen shown"));
			Assert.True(Active("GameOver/nextButton"));
			Advertisement.SupplyAdForTest();
			Run("click GameOver/GameoverScreen.AddMoreCashInInventory");
			// A watched video ad on the result screen adds 500: 2000 becomes 2500.
			Assert.Equal(2500, Pref("totalMoney"));
			// Next loads mission index 5 straight into the Ready state, with its third checkpoint
			// point present.
			Run("click GameOver/GameoverScreen.ButtonNextLevel", "wait 0.1");
			Assert.Equal(5, LevelsMissionManager.instance.currentMission);
			Assert.Equal(GameState.Ready, Game.gameState);
			Assert.True(Active("CheckPoints/Point3"));
			// Mission 13 of stage 2 ends once three rams wreck its pursuit car. Restart then
			// reloads the same stage and mission.
			Play(2, 13, "currentUnlockedMission", 13);
			for (int hit = 0; hit < 3; hit++) Run("collide Car07(Clone) PursuitCar 15");
			Run("wait 6", "click GameOver/GameoverScreen.ButtonRestart", "wait 0.1");
			Assert.Equal((2, 13), (LevelsMissionManager.instance.currentStage, LevelsMissionManager.instance.currentMission));
		}

		[Fact]
		public void EndlessResultSubmitsTheRunAndShowsStatsRankAndPercentile()
		{
			// The player id is saved before the restart, so the app boots as "mine" on the test's
			// board.
			PlayerPrefs.SetString("LeaderboardPlayerId", "mine");
			// The board holds 10, 20 and 100, and the run will add 32.
			StartWithBoard(0, "Ann:10", "Bob:20", "Cat:100");
			Play(0, 14, "LeaderboardPlayerId", "mine", "totalMoney", 1000);
			Run("wait 32");
			Assert.True(Active("Canvas/Leaderboard") && Active("Leaderboard/Stats"));
			Assert.Equal("Endless: Chase", Text("Stats/missionTypeLabel"));
			Assert.Equal("32s", Text("Stats/currentScoreLabel"));
			// A score of 32 ranks second of four (below 100, above 20 and 10). Rank 2 of 4 is the
			// top 50%.
			Assert.Equal("You are in top 50% of the players.", Text("Stats/userMessageLabel"));
			Assert.Equal((32, 1), (Pref("endlessChaseScore"), Pref("achEndlessPlaysCount")));
			Assert.Equal("2", Text("Leaderboard/rankText"));
			Assert.True(Logged("ReportScore 32 to "));
			Vungle.SupplyAdForTest();
			Run("click Stats/EndlessDialogueScreen.BtnWatchVideoAds", "wait 0.1");
			// The video ad adds 500 to the 1000 saved: 1500.
			Assert.Equal(("$500", "500 $", 1500), (Text("Stats/cashEarnedLabel"), Text("Leaderboard/cashEarnedText"), Pref("totalMoney")));
			Run("click Stats/EndlessDialogueScreen.BtnNext");
			Assert.True(Active("Leaderboard/frame") && !Active("Leaderboard/Stats"));
		}

		[Fact]
		public void TutorialStepsStopTimeUntilATap()
		{
			// Mission 0 shows its tutorial, and time stops after 1.1 s until the player taps.
			Play(0, 0);
			Run("wait 1.1");
			Assert.Equal("Tap left or right to steer.", Text("Tutorial/Message Box/message"));
			Assert.True(Active("Tutorial/leftArrow"));
			Assert.Equal(0f, Time.timeScale);
			Run("tap", "wait 1.1");
			Assert.False(Active("Tutorial/leftArrow"));
			Assert.True(Active("HUD/minimapHelp"));
			Assert.Equal("Follow the minimap to your destination.", Text("Dialogue/Dialogue Text"));
			Run("tap");
			// The second tap hides the minimap help and the dialogue. Time runs again and the side
			// buttons start hidden.
			Assert.False(Active("HUD/minimapHelp") || Active("Canvas/Dialogue") || Active("Canvas/Tutorial"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0f, Find("HUD/SideButtons").GetComponent<CanvasGroup>().alpha);

			Play(0, 2);
			Run("wait 2");
			// In mission 2 the timer stays blank while its help is shown. After the tap it counts
			// down from 60 and reads 59 a second later.
			Assert.Equal("", Text("Timer Stub/timerText"));
			Assert.True(Active("HUD/timerHelp") && !Active("Tutorial/leftArrow"));
			Run("tap", "wait 1");
			Assert.Equal("59", Text("Timer Stub/timerText"));
		}

		[Fact]
		public void StartAndEndDialoguesFollowStageAndMission()
		{
			// In stage 1 the dialogue comes from the stage-two arrays, indexed by mission. John
			// speaks instead of Lana.
			Play(1, 0);
			Assert.Equal(GameVariables.levelTwoStartDialogue[0], Text("Dialogue/Dialogue Text"));
			Assert.True(Active("Dialogue/characterJohn"));
			Run("trigger GateTrigger Checkpoint", "wait 2");
			Assert.Equal(GameVariables.levelTwoEndDialogue[0], Text("Dialogue/Dialogue Text"));
			// The end dialogue gives no skip hint.
			Assert.False(Active("Dialogue/skipText"));
		}

		[Fact]
		public void QuitAndRatingPromptsInGameplay()
		{
			// With gamesPlayed saved as 9, a crash at 600 ends the mission and the review prompt
			// follows within 1.1 s.
			Play(0, 6, "gamesPlayed", 9);
			Run("collide Car07(Clone) TrafficCar0 600", "wait 1.1");
			Assert.True(Active("Canvas/Review"));
			Run("click Review/RateGameHotfoot.RateNow");
			Assert.Equal(1, Pref("ratedGame"));
			Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details"));
			Run("click GameOver/GameoverScreen.ButtonQuit");
			Assert.True(Active("Canvas/Quit"));
			// The back button only closes the quit prompt. Quitting needs the prompt's quit
			// button.
			Run("click Quit/GameQuitScreen.OnBackbuttonPressed");
			Assert.False(Active("Canvas/Quit"));
			Run("click GameOver/GameoverScreen.ButtonQuit", "click Quit/GameQuitScreen.BtnQuitGame");
			Assert.True(Host.QuitRequested);
		}
	}
}
