// The "MainMenu" scene (build index 1) and the garage's podium-car prefabs.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameHost.SceneKit;

namespace GameHost
{
	/// <summary>
	/// Builds the MainMenu scene in code, in an order the scripts rely on. It fills fourteen car
	/// settings from the tables below and wires each screen's parts. It also registers one
	/// podium-car prefab per car name.
	/// </summary>
	static class MainMenuScene
	{
		/// <summary>Where VelrinorBoard reaches the leaderboard server; Program sets it at boot.</summary>
		public static string LeaderboardUrl;

		// The fourteen cars by display position (GameVariables.carSequence): stars needed (-1: sold for cash alone),
		// price; the last two are premium and bought through billing.
		static readonly int[] carStars = { 0, 3, 6, 9, 12, 15, -1, 20, 25, 30, -1, 40, -1, -1 };
		/// <summary>
		/// Indexed by display position like carStars. Index 0 is the starting car, which
		/// CarSettings leaves unlocked, and the last two premium cars have no cash price.
		/// </summary>
		static readonly int[] carPrice = { 0, 2000, 4000, 6000, 8000, 10000, 12000, 15000, 18000, 21000, 25000, 30000, 0, 0 };
		/// <summary>
		/// CarSettings gives car i five consecutive colours from these eight, wrapping around: car
		/// 5 gets palette indices 5, 6, 7, 0 and 1.
		/// </summary>
		static readonly Color[] palette = { new Color(1, 1, 1), new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.8f),
			new Color(1, 0.8f, 0), new Color(0.1f, 0.6f, 0.2f), new Color(0.1f, 0.1f, 0.1f), new Color(1, 0.5f, 0), new Color(0.5f, 0.1f, 0.6f) };
		/// <summary>
		/// Paint swatches per car, rim choices per car, and level buttons per area of the stage
		/// select.
		/// </summary>
		const int Paints = 5, Wheels = 10, Missions = 15;

		public static void Register()
		{
			Host.RegisterScene("MainMenu", 1, Build);
			foreach (string car in GameVariables.carSequence) {
				// The foreach variable is fresh in each iteration, so each prefab lambda builds
				// its own car.
				Host.RegisterPrefab("Garage Cars/N" + car, () => PodiumCar(car));
			}
		}

		/// <summary>The car on the garage podium: a body material, and one rim material the four wheels share.</summary>
		static GameObject PodiumCar(string name)
		{
			GameObject car = Make("N" + name);
			Add<MeshRenderer>("Car_Body", car.transform).sharedMaterial = new Material { name = name + "_Body" };
			Material rim = new Material { name = name + "_Rim" };
			// Every wheel renderer shares one rim material, so recolouring that material recolours
			// all the wheels together.
			foreach (string wheel in wheelNames)
				Add<MeshRenderer>(wheel, car.transform).sharedMaterial = rim;
			return car;
		}

		static void Build()
		{
			// The event system is created first, before any screen script is added.
			Make("EventSystem").AddComponent<EventSystem>();
			ScreenHandlerMainMenu screens = Add<ScreenHandlerMainMenu>("ScreenHandler", null);
			CarSettings();
			Audio();
			// LeaderboardUrl must be set before the scene is built; it is copied here once.
			Add<VelrinorBoard>("VelrinorBoard", null).serverUrl = LeaderboardUrl;

			// The camera moves between three targets and looks at the podium; in the garage the rotator takes over.
			Transform targets = Make("Camera Targets").transform;
			// The start target sits under "Camera Targets", while the podium at (40, 0, 0) is a
			// root object.
			Transform start = Point("Start Target", new Vector3(0, 3, -12), 0, targets), podium = Point("Podium", new Vector3(40, 0, 0), 0);
			GameObject cam = Make("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().fieldOfView = 46;
			// The camera starts at the start target, so the first frame already shows the menu
			// view.
			cam.transform.position = start.position;
			CameraAnimate anim = cam.AddComponent<CameraAnimate>();
			anim.startTarget = start;
			anim.levelTarget = Point("Level Target", new Vector3(20, 5, -12), 0, targets);
			anim.garageTarget = Point("Garage Target", new Vector3(40, 2, -7), 0, targets);
			anim.targetObject = podium;
			GaragePodiumRotator rotator = cam.AddComponent<GaragePodiumRotator>();
			rotator.target = podium;
			// The rotator stays off until the garage turns it on; otherwise it would fight
			// CameraAnimate for the camera.
			rotator.enabled = false;

			GarageManager garage = Add<GarageManager>("GarageManager", null);
			garage.carPod = podium;
			Make("GarageCarProperty").AddComponent<GarageCarProperty>();

			Transform canvas = Make("Canvas").transform;
			canvas.gameObject.AddComponent<Canvas>();
			screens.loadingScreen = Part<GarageFrameProperty>("Loading", canvas, "selectedObject", "lastObjectselected").gameObject;
			screens.mainMenuScreen = MainMenu(canvas);
			screens.levelSelectScreen = StageSelect(canvas);
			screens.garageScreen = Garage(canvas);
			screens.storeScreen = Store(canvas);
			screens.settingsScreen = Settings(canvas);
			screens.leaderboardScreen = Leaderboard(canvas);
			screens.quitGameScreen = Part<GameQuitScreen>("Quit", canvas).gameObject;
			screens.reviewGameScreen = Part<RateGameHotfoot>("Review", canvas, "lastObjectselected").gameObject;
			// These seven screens are hidden after being built and wired; the loading screen and
			// the main menu stay as they were built.
			foreach (GameObject s in new[] { screens.levelSelectScreen, screens.garageScreen, screens.storeScreen,
				screens.settingsScreen, screens.leaderboardScreen, screens.quitGameScreen, screens.reviewGameScreen })
				s.SetActive(false);
			AreaMap();
			// After the menu, so its start-up sign-in has run when ScoresDemo starts.
			Fill(Add<ScoresDemo>("ScoresDemo", null));
		}

		/// <summary>A screen's slide-in frame: moves up from below over half a second.</summary>
		static UITweenPosition Frame(Transform parent)
		{
			// Rises from 600 units below; with a 0.1 s delay and 0.5 s duration it arrives 0.6 s
			// after starting.
			UITweenPosition tween = Fill(UI<UITweenPosition>("Frame", parent));
			tween.fromPosition = new Vector3(0, -600, 0);
			tween.startDelay = 0.1f;
			tween.duration = 0.5f;
			return tween;
		}

		/// <summary>A popup of the garage or store: hidden, with its message text (set by the scripts where none is given).</summary>
		static GarageFrameProperty Popup(string name, Transform parent, string message = "")
		{
			GarageFrameProperty p = Part<GarageFrameProperty>(name, parent, "selectedObject", "lastObjectselected");
			// The message is set even when it is empty, and the popup starts hidden.
			p.economomyValue.text = message;
			p.gameObject.SetActive(false);
			return p;
		}

		static void CarSettings()
		{
			VelriNorCarSettings settings = Add<VelriNorCarSettings>("VelriNorCarSettings", null);
			// The array is sized by carSequence, but the loop runs over carStars, so both tables
			// must stay fourteen long.
			settings.velriNorCars = new VelriNorCarSettings.VelriNorCarSetting[GameVariables.carSequence.Length];
			for (int i = 0; i < carStars.Length; i++) {
				var car = new VelriNorCarSettings.VelriNorCarSetting();
				car.carName = GameVariables.carSequence[i];
				car.Locked = i > 0;
				car.starToUnlock = carStars[i];
				car.moneyToPurchase = carPrice[i];
				// Car 3, for example, gets start gear 1.85 and max gear 1.35, health 56 and max
				// health 86, needs 9 stars and costs 6000.
				car.startGearRatio = car.currentGearRatio = 2.0f - 0.05f * i;
				car.maxGearRatio = car.startGearRatio - 0.5f;
				car.starthealth = car.currentHealth = 50 + 2 * i;
				car.maxhealth = car.starthealth + 30;
				car.carColors = new Color[Paints];
				for (int c = 0; c < Paints; c++) car.carColors[c] = palette[(i + c) % palette.Length];
				// Shine shares the same array as the colours, so changing one changes the other.
				car.carShine = car.carColors;
				// New bool arrays are all false, so every paint and rim starts unlocked.
				car.carColorLockedStatus = new bool[Paints];
				car.alloyWheelLockedStatus = new bool[Wheels];
				// Settings are stored by carSequenceIndex, which is one-based here, not by display
				// position.
				settings.velriNorCars[GameVariables.carSequenceIndex[i] - 1] = car;
			}
		}

		static void Audio()
		{
			AudioManager audio = Fill(Add<AudioManager>("AudioManager", null));
			audio.trafficSound = new AudioSource[3];
			// Three traffic sources are created as children, so the loop below also gives them
			// clips.
			for (int i = 0; i < 3; i++) audio.trafficSound[i] = Add<AudioSource>("trafficSound" + i, audio.transform);
			// Clips of placeholder length: the tunes long, the effects short. Untagged: AudioManager mutes them from the saved
			// musicMuted, and AudioButtonSettings (on Settings) unmutes whatever is tagged "music" or "sound" from prefs that
			// nothing writes.
			foreach (AudioSource s in audio.gameObject.GetComponentsInChildren<AudioSource>()) {
				bool music = s == audio.gameplayMusic || s == audio.mainMenuMusic;
				// Music sources get 120 s clips and every other source 2 s, each clip named after
				// its source.
				s.clip = new AudioClip { name = s.name, length = music ? 120 : 2 };
			}
		}

		static GameObject MainMenu(Transform canvas)
		{
			MenuScreenScript menu = Part<MenuScreenScript>("MainMenu", canvas);
			// Fill is expected to have created the button-position object, to which a
			// RectTransform is added here.
			menu.googlePlusButtonPosition.gameObject.AddComponent<RectTransform>();
			menu.frameTitle = Frame(menu.transform);
			return menu.gameObject;
		}

		static GameObject StageSelect(Transform canvas)
		{
			LevelSelectionScript stages = Part<LevelSelectionScript>("StageSelect", canvas);
			var types = new[] { EndlessMissionButton.MissionButtonType.EndlessChaseA1, EndlessMissionButton.MissionButtonType.EndlessPursuitA2, EndlessMissionButton.MissionButtonType.EndlessA3 };
			for (int a = 0; a < 3; a++) {
				// The areas, named "1" to "3", sit 850 apart: x is 0, 850 and 1700.
				AreaSelectionScreen area = Part<AreaSelectionScreen>((a + 1).ToString(), stages.areaBoardHolder, "scrollView");
				area.transform.localPosition = new Vector3(850 * a, 0, 0);
				area.scrollView = Add<ScrollRect>("Scroll View", area.transform);
				area.scrollView.content = UI<RectTransform>("Content", area.scrollView.transform);
				for (int m = 0; m < Missions; m++) {
					LevelButtonsScript button = Add<LevelButtonsScript>((m + 1).ToString(), area.scrollView.content);
					button.parentTransform = area.transform;
					button.starsFilled = Add<LevelUIStarController>("Stars", button.transform);
					button.starsFilled.filledStars = new GameObject[3];
					for (int s = 0; s < 3; s++) {
						button.starsFilled.filledStars[s] = Make("Star" + (s + 1), button.starsFilled.transform);
						// Every star starts hidden; the stars a level has earned are what show
						// them.
						button.starsFilled.filledStars[s].SetActive(false);
					}
					Fill(button);
				}
				// Area 0 gets the endless chase button, area 1 the endless pursuit button, and
				// area 2 the plain endless button, matching types[a].
				EndlessMissionButton endless = Make(a == 0 ? "Btn - Endless Chase" : a == 1 ? "Btn - Endless Pursuit" : "Btn - Endless", area.transform).AddComponent<EndlessMissionButton>();
				endless.btnProperty = types[a];
				endless.parentTransform = area.transform;
				endless.gameObject.AddComponent<Animation>();
				Fill(endless);
			}
			return stages.gameObject;
		}

		static GameObject Garage(Transform canvas)
		{
			GarageScreenScript g = Add<GarageScreenScript>("Garage", canvas);
			Transform t = g.transform;
			g.btnBack = Add<UIScaleEffect>("btnBack", t);
			foreach (string upgrade in new[] { "healthButtonUpgrade", "speedButtonUpgrade" }) {
				GameObject b = Make(upgrade, t);
				b.AddComponent<UIScaleEffect>().enabled = false;
				Add<Button>("Img", b.transform);
				// The upgrade buttons are set by field name through reflection; each has a
				// disabled scale effect and a child "Img" holding the Button.
				typeof(GarageScreenScript).GetField(upgrade).SetValue(g, b);
			}
			g.starFrame = Popup("starFrame", t);
			g.cashFrame = Popup("cashFrame", t);
			g.lockedPanelFrame = Popup("lockedPanelFrame", t);
			g.promptPurchaseFrame = Popup("promptPurchaseFrame", t);
			g.promptUpgradeFrame = Popup("promptUpgradeFrame", t, "Upgrade for 1000$?");
			g.promptStoreFrame = Popup("promptStoreFrame", t);
			g.promptUnlockCarFrame = Popup("promptUnlockCarFrame", t);
			g.getStarsFrame = Popup("getStarsFrame", t, "Watch a video to get 1 star.");
			g.noVideoAdsPopUp = Popup("noVideoAdsPopUp", t, NoVideo);
			g.tutorialCoinsFrame = Popup("tutorialCoinsFrame", t, "Here is 3000$ to upgrade your car. Collect it!");
			// Fill runs after the explicit assignments above, so those popups keep their set
			// messages.
			Fill(g);
			g.healthSlider.maxValue = 100;
			g.blockImage.SetActive(false);

			// Paint swatches and wheel rims are buttons named by their number, each with a lock sprite.
			ButtonLockHandlerPaint paint = Add<ButtonLockHandlerPaint>("Paint", t);
			// The swatches are named "0" to "4", each with a "Lock" child used as its lock sprite.
			paint.lockSprite = new GameObject[Paints];
			paint.paintImages = new Image[Paints];
			for (int i = 0; i < Paints; i++) {
				paint.paintImages[i] = Add<Image>(i.ToString(), paint.transform);
				paint.lockSprite[i] = Make("Lock", paint.paintImages[i].transform);
			}
			ButtonLockHandlerAlloys wheels = Add<ButtonLockHandlerAlloys>("Wheels", t);
			wheels.frameTransform = UI<RectTransform>("List", wheels.transform);
			wheels.lockSprite = new GameObject[Wheels];
			// The rims are named "0" to "9" under "List", each with a "Lock" child.
			for (int i = 0; i < Wheels; i++) wheels.lockSprite[i] = Make("Lock", Make(i.ToString(), wheels.frameTransform).transform);
			Fill(wheels);
			return g.gameObject;
		}

		static GameObject Store(Transform canvas)
		{
			StoreScreenScript store = Add<StoreScreenScript>("Store", canvas);
			store.noVideoAdsPopUp = Popup("noVideoAdsPopUp", store.transform, NoVideo);
			store.frame = Frame(store.transform);
			Fill(store);
			foreach (string pack in new[] { "Money Pack 1", "Money Pack 2", "Money Pack 3", "Money Pack 4", "Money Pack 5", "3 Stars", "8 Stars", "15 Stars" })
				Add<StoreButtonProperty>(pack, store.starPackFrame);
			return store.gameObject;
		}

		static GameObject Settings(Transform canvas)
		{
			SettingsScreen settings = Add<SettingsScreen>("Settings", canvas);
			settings.frame = Frame(settings.transform);
			settings.frame.onReverseFinish = new UnityEngine.Events.UnityEvent();
			// When the settings frame finishes sliding back, OnBackButtonPressed runs.
			settings.frame.onReverseFinish.AddListener(settings.OnBackButtonPressed);
			Fill(settings);
			settings.googlePlusButtonPosition.gameObject.AddComponent<RectTransform>();
			// soundButton and musicButton are passed to Fill as names to leave alone.
			Fill(settings.gameObject.AddComponent<AudioButtonSettings>(), "soundButton", "musicButton");
			return settings.gameObject;
		}

		static GameObject Leaderboard(Transform canvas)
		{
			LeaderboardScreen lb = Add<LeaderboardScreen>("Leaderboard", canvas);
			lb.MAIN_MENU_SCREEN = true;
			// The main-menu social list has 5 rows, while the global list has BoardRows.
			lb.socialEntries = Entries("Social List", lb.transform, 5, "Arrow", false);
			lb.globalEntries = Entries("Global List", lb.transform, BoardRows, "Arrow");
			lb.editScreen = Part<LBEditScreen>("Edit", lb.transform);
			lb.editScreen.gameObject.SetActive(false);
			lb.frame = Frame(lb.transform);
			Fill(lb);
			lb.googlePlusButtonPosition.gameObject.AddComponent<RectTransform>();
			lb.googleplayGamesentryFrame.SetActive(false);
			return lb.gameObject;
		}

		/// <summary>The area map: three houses slid by the side buttons, a marker driven by the axes, and the raycaster
		/// that picks a house.</summary>
		static void AreaMap()
		{
			UIStuffHandler map = Part<UIStuffHandler>("AreaMap", null);
			// The left button starts hidden, because the map opens on the first house.
			map.leftBtn.gameObject.SetActive(false);
			map.moveAreaHouse = new MoveAreaHouse[3];
			for (int i = 0; i < 3; i++) {
				map.moveAreaHouse[i] = Add<MoveAreaHouse>("House" + (i + 1), map.transform);
				// The houses lie 65 apart along x: 0, 65 and 130.
				map.moveAreaHouse[i].transform.position = new Vector3(65 * i, 0, 0);
			}
			Add<PlayerMoveMap>("PlayerMarker", map.transform);
			Add<RaycastScript>("Raycaster", map.transform);
		}
	}
}
