// The "Gameplay" scene (build index 2), the map and mission scenes it loads, and the hero-car prefabs.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameHost.SceneKit;

namespace GameHost
{
	static class GameplayScenes
	{
		/// <summary>The chase camera of the Gameplay scene being built; the map scene points it at the hero car.</summary>
		internal static CameraControl cameraControl;
		/// <summary>The minimap blips that ChaseLevelManager hands out to cops, of the Gameplay scene being built.</summary>
		internal static Blip[] copBlips;

		public static void Register()
		{
			Host.RegisterScene("Gameplay", 2, Build);
			Maps.Register();
			Missions.Register();
			foreach (string car in GameVariables.carSequence) {
				Host.RegisterPrefab("Car_prefabs/" + car, () => HeroCar.Build(car));
			}
		}

		// Awake order follows this order: the event system first (screens select buttons in OnEnable), the mission
		// manager before StagesLoader, the canvas and camera before the car (DamageReceiver finds them in Awake), and
		// the car before StagesLoader, whose map and mission scenes point the camera and the cops at it.
		static void Build()
		{
			Make("EventSystem").AddComponent<EventSystem>();
			Add<LevelsMissionManager>("LevelsMissionManager", null).stages = (string[])Maps.Stages.Clone();
			GameObject canvas = UI("Canvas", null);
			canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 480);
			Screens(canvas.transform);
			CameraRig();
			Add<CarSettingsScript>("CarSettings", null);
			Add<StagesLoader>("StagesLoader", null);
			Add<GameManager>("GameManager", null);
			Add<ScoreVelrinorManager>("ScoreManager", null);
		}

		static void CameraRig()
		{
			GameObject rig = Make("CameraRig");
			GameObject cam = Make("Main Camera", rig.transform);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().fieldOfView = 60;
			cam.transform.localPosition = new Vector3(0, 1.5f, 0);
			GameplayCameraAnimation anim = rig.AddComponent<GameplayCameraAnimation>();
			anim.canMove = true;
			anim.speed = 30;		// the intro orbit turns three quarters around the car in 9 s
			anim.cam = cam.transform;
			cameraControl = rig.AddComponent<CameraControl>();
			cameraControl.enabled = false;	// StopCameraAnimation turns it on
		}

		static void Screens(Transform canvas)
		{
			ScreenHandlerGameplay sh = canvas.gameObject.AddComponent<ScreenHandlerGameplay>();
			HudScreen hud = Hud(canvas);
			sh.hudScreen = hud.gameObject;

			PauseScreen pause = Wire(UI<PauseScreen>("Pause", canvas, false));
			sh.pauseScreen = pause.gameObject;

			GameoverScreen over = UI<GameoverScreen>("GameOver", canvas, false);
			UITweenScale message = UI<UITweenScale>("Message Stub", over.transform);	// grows in as the result shows
			message.toScale = Vector3.one;
			message.duration = 0.3f;
			message.curve = AnimationCurve.Linear(0, 0, 1, 1);
			over.messageText = Label("messageText", message.transform);
			StarsComponentHandler stars = over.starHolder = UI<StarsComponentHandler>("Stars", over.transform);
			stars.stars = new GameObject[3];
			for (int i = 0; i < 3; i++)
				stars.stars[i] = UI("Star" + (i + 1), stars.transform);
			Wire(over);
			over.garageBtn.enabled = false;		// pulses only in the garage tutorial
			over.blackShade.SetActive(false);
			over.shareBtn.SetActive(false);
			over.garageAlert.SetActive(false);
			over.noVideoAdsPopUp.economomyValue.text = NoVideo;
			over.getMoreCashPanel.economomyValue.text = "Watch a video to get 500$.";
			sh.gameOverScreen = over.gameObject;

			GarageFrameProperty loading = Fill(UI<GarageFrameProperty>("Loading", canvas), "selectedObject", "lastObjectselected");
			sh.loadingScreen = loading.gameObject;
			sh.quitScreen = Wire(UI<GameQuitScreen>("Quit", canvas, false)).gameObject;

			DialogueScreen dialogue = UI<DialogueScreen>("Dialogue", canvas);
			dialogue.typeWriterDialogue = Label("Dialogue Text", dialogue.transform).gameObject.AddComponent<UITypewriterEffect>();
			dialogue.panelTweenScript = Tween("Panel", dialogue.transform);
			dialogue.panelTweenScript.enabled = false;	// slides the panel away once the intro ends
			sh.dialogScreen = Wire(dialogue).gameObject;

			EndlessDialogueScreen stats = Leaderboard(canvas);
			sh.leaderBoardSCreen = stats.lbScreen.gameObject;
			sh.leaderboardStatsScreen = stats.gameObject;
			sh.reviewGameScreen = Fill(UI<RateGameHotfoot>("Review", canvas, false), "lastObjectselected").gameObject;

			TutorialScreen tut = UI<TutorialScreen>("Tutorial", canvas, false);
			tut.message = Label("message", UI("Message Box", tut.transform).transform);
			sh.tutorialScreen = Wire(tut);
			sh.userMessageLabel = Label("userMessageLabel", canvas);

			GameTimer timer = Add<GameTimer>("GameTimer", null);
			Transform timerStub = hud.hudRivet.transform.Find("Timer Stub");
			timer.timerText = Label("timerText", timerStub);
			timer.timeIcon = UI("timeIcon", timerStub);
			timer.timeFillImage = UI<Image>("timeFillImage", timerStub);
			timer.endlesstimerLabel = Label("endlesstimerLabel", hud.endlessTimerStub.transform);
		}

		static HudScreen Hud(Transform canvas)
		{
			HudScreen hud = UI<HudScreen>("HUD", canvas);
			GameObject rivet = hud.hudRivet = UI("Rivet", hud.transform);
			Tween("Btn - Pause", rivet.transform).gameObject.AddComponent<Button>();
			hud.moneyLabel = Label("moneyLabel", Tween("Money Stub", rivet.transform).transform, "0");
			Tween("Timer Stub", rivet.transform);
			hud.checkpointLabel = Label("checkpointLabel", UI("Checkpoint Stub", rivet.transform, false).transform);
			hud.endlessTimerStub = UI("EndlessTimer Stub", hud.transform);
			// The steering buttons, shown after the level-start camera and faded out (not on the first tutorial).
			GameObject side = UI("SideButtons", hud.transform);
			side.AddComponent<CanvasGroup>();
			side.AddComponent<SideButtonsFaderScript>();
			hud.leftButton = UI("leftButton", side.transform);
			hud.rightButton = UI("rightButton", side.transform);

			// The minimap: MiniMapScript on "MiniMap/Map", the markers under "MiniMap/Blips" (LevelProperty finds
			// "Blips/DestinationBlip" from the map's parent; ChaseLevelManager hands out the cop blips).
			Transform mini = UI("MiniMap", hud.transform).transform;
			MiniMapScript map = UI<MiniMapScript>("Map", mini);
			map.miniMap1 = UI("miniMap1", map.transform, false);
			map.miniMap2 = UI("miniMap2", map.transform, false);
			Transform blips = UI("Blips", mini).transform;
			hud.playerBlip = Blip("PlayerBlip", blips, true);
			Blip("DestinationBlip", blips, false);
			copBlips = new Blip[3];
			for (int i = 0; i < copBlips.Length; i++)
				copBlips[i] = Blip("CopBlip" + (i + 1), blips, false);

			Slider health = hud.healthSlider = UI<Slider>("healthSlider", hud.transform);
			health.gameObject.AddComponent<CanvasGroup>().alpha = 0;
			health.value = 1;
			hud.sliderRect = health.GetComponent<RectTransform>();
			hud.arrowRect = UI<Image>("Arrow", hud.transform).GetComponent<RectTransform>();
			hud.animatedMoneyTween = Popup("animatedMoneyTween", hud, true);
			hud.animatedMoneyLabel = Label("animatedMoneyLabel", hud.animatedMoneyTween.transform);
			hud.nearMissMoneyTween = Popup("nearMissMoneyTween", hud, false);
			hud.nearMissMoneyLabel = Label("nearMissMoneyLabel", hud.nearMissMoneyTween.transform);
			hud.addTimerTween = Popup("addTimerTween", hud, false);
			hud.addTimerLabel = Label("addTimerLabel", hud.addTimerTween.transform);
			GameObject drop = UI("dropMadeFader", hud.transform);
			drop.AddComponent<CanvasGroup>();
			hud.dropMadeFader = drop.AddComponent<UIFaderScript>();
			hud.counterColors = new[] { new Color(0.2f, 0.8f, 0.2f), new Color(1, 0.6f, 0), new Color(1, 0, 0) };
			Wire(hud);
			foreach (Animation a in new[] { hud.dropMadeText, hud.outOfTimeText, hud.greatDriftText, hud.timeUpAnimation })
				a.clip = new AnimationClip { length = 1.5f };
			hud.resumeTimeLabel.gameObject.SetActive(false);
			foreach (GameObject help in new[] { hud.minimapHelp, hud.cashHelp, hud.timerHelp })
				help.SetActive(false);
			return hud;
		}

		static Blip Blip(string name, Transform parent, bool shown)
		{
			Blip blip = UI<Blip>(name, parent);
			blip.gameObject.AddComponent<Image>().enabled = shown;	// SetTarget shows it
			return blip;
		}

		/// <summary>A money or time popup: a tween that fades (UIFaderScript) or just moves.</summary>
		static UITweenPosition Popup(string name, HudScreen hud, bool fades)
		{
			UITweenPosition tween = Tween(name, hud.transform);
			tween.playOnStart = false;
			tween.toPosition = new Vector3(0, 40, 0);
			if (fades) {
				tween.gameObject.AddComponent<CanvasGroup>();
				tween.onFinished = new UnityEngine.Events.UnityEvent();	// once shown, the popup fades
				tween.onFinished.AddListener(tween.gameObject.AddComponent<UIFaderScript>().StartFading);
			}
			else
				tween.gameObject.SetActive(false);
			return tween;
		}

		/// <summary>The endless result: the stats dialogue first, then (BtnNext) the board's frame.</summary>
		static EndlessDialogueScreen Leaderboard(Transform canvas)
		{
			LeaderboardScreen lb = UI<LeaderboardScreen>("Leaderboard", canvas, false);
			lb.socialEntries = Entries("Social List", lb.transform, BoardRows, "Stub", false);
			lb.globalEntries = Entries("Global List", lb.transform, BoardRows, "Stub");
			lb.editScreen = Wire(UI<LBEditScreen>("editScreen", lb.transform, false));
			lb.frame = Tween("frame", lb.transform);
			lb.frame.gameObject.SetActive(false);
			lb.googlePlusButtonPosition = UI<Image>("googlePlusButtonPosition", lb.transform);
			Wire(lb);
			EndlessDialogueScreen stats = UI<EndlessDialogueScreen>("Stats", lb.transform);
			stats.lbScreen = lb;
			stats.thisTween = stats.gameObject.AddComponent<UITweenPosition>();
			stats.thisTween.curve = AnimationCurve.Linear(0, 0, 1, 1);
			Wire(stats);
			stats.garageAlert.SetActive(false);
			stats.bestScoreAlert.SetActive(false);
			stats.noVideoAdsPopUp.economomyValue.text = NoVideo;
			return stats;
		}

		static Text Label(string name, Transform parent, string text = "")
		{
			Text t = UI<Text>(name, parent);
			t.text = text;
			return t;
		}

		static UITweenPosition Tween(string name, Transform parent)
		{
			UITweenPosition t = UI<UITweenPosition>(name, parent);
			t.curve = AnimationCurve.Linear(0, 0, 1, 1);
			return t;
		}

		/// <summary>Fill, and then the project's own UI parts an editor would have wired into null fields: a child
		/// named after the field holding a tween, a frame, a scale pulse or a fader (frames start hidden).</summary>
		static T Wire<T>(T c, params string[] skip) where T : Component
		{
			Fill(c, skip);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (Array.IndexOf(skip, f.Name) >= 0 || f.GetValue(c) as UnityEngine.Object)
					continue;
				if (f.FieldType == typeof(UITweenPosition))
					f.SetValue(c, Tween(f.Name, c.transform));
				else if (f.FieldType == typeof(GarageFrameProperty))
					f.SetValue(c, Fill(UI<GarageFrameProperty>(f.Name, c.transform, false), "lastObjectselected"));
				else if (f.FieldType == typeof(UIScaleEffect))
					f.SetValue(c, UI<UIScaleEffect>(f.Name, c.transform));
			}
			return c;
		}
	}
}
