/*
 * Runs one level's life cycle. Start sets the Ready state and starts gameplay music, and StartGame
 * sets Running and starts the timer and HUD. PauseGame and ResumeGame freeze time and then restore
 * it through a three-step countdown measured in real time. GameOver branches into failure or
 * success, and both paths reach EnableGameOverScreens. That method counts the game, shows the
 * result or leaderboard screen, submits scores for the final mission and decides on an
 * interstitial ad or the review prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;


public delegate void EventHandler();
public delegate void KeyDown();
public delegate void KeyHold();
public delegate void KeyUp();
public delegate void TickEvent(float dtSeconds);

public class GameManager : MonoBehaviour {

	public static GameManager instance;

    public GameState gameState;

	public static bool waitdealCops = true;

	internal bool isGameOver;	

	public static bool endGame;
	static TimeSpan timeSpan;

	/// <summary>
	/// Resume countdown state. startTime and delay are real-time seconds, steps is the number of
	/// digits shown, stepCount counts the elapsed ones, and canEvaluate switches the check in
	/// Update on.
	/// </summary>
	float startTime = -1;
	float delay = -1;
	bool canEvaluate;
	int steps;
	int stepCount;

	public int tutorialState = -1;

	internal bool timeUp;
	#region Monobehavior
	void Awake()
    {
        instance = this;
    }

	void Start()
	{
		Game.SetState(GameState.Ready);
		if (LevelProperty.instance.tutorialLevel) {
			tutorialState = 0;
		}

        // Sets the idle sleep timeout to 120 seconds. Any exception is swallowed, so Start still
        // reaches the audio setup.
        try
        {
            Screen.sleepTimeout = 120;
        }
        catch (System.Exception e)
        {

        }

        if (AudioManager.instance != null)
        {
			AudioManager.instance.PlayGameplaySTK();
			AudioManager.instance.MuteGamePlayWhenAudioIsStopped();
		}
    }

	internal void GameOver(bool mGameOver)
	{
		GameTimer.instance.SuspendBGOperations();

		Game.SetState(GameState.GameOver);
		isGameOver = mGameOver;

        if (isGameOver == true)
        {
            // A failure from time running out waits for the HUD time-up animation before the
            // screens appear; other failures show them at once.
            if (timeUp)
            {
				StartCoroutine(GameOverScreenDelayed());
			}
			else
			{
				EnableGameOverScreens();
			}

			if (AnalyticsDemo.instance != null) 
			{
				AnalyticsDemo.instance.MissionOverAnalytic("Mission_Failed");
			}
        }
		else
		{
			// On success the screens are not opened here; they follow 3 seconds after the success
			// camera animation reports it has finished.
			GameplayCameraAnimation.instance.GameOverAnimation();
            ScreenHandlerGameplay.instance.hudScreen.SetActive(false);
            HudScreen.instance.arrowRect.gameObject.SetActive(false);
            AudioManager.instance.PlayMissionSuccessMusic();

			if (AnalyticsDemo.instance != null) 
			{
				AnalyticsDemo.instance.MissionOverAnalytic("Mission_Completed");
			}
		}


	}

	IEnumerator GameOverScreenDelayed()
	{
		// The wait equals the clip length, so the screens appear as the animation ends.
		float delay = HudScreen.instance.timeUpAnimation.clip.length;
		HudScreen.instance.timeUpAnimation.Play();

		yield return new WaitForSeconds(delay);

		EnableGameOverScreens();
	}

	internal void EnableGameOverScreens()
	{
		ScreenHandlerGameplay.instance.dialogScreen.SetActive(false);
		ScreenHandlerGameplay.instance.hudScreen.SetActive(false);
        Game.gamesPlayed++;
        Game.SaveGamesPlayed();
        // Mission 14 is a scored run: the leaderboard screen replaces the normal game-over screen.
        // Its score is the total level time rounded, so 87.6 s gives 88.
        if (LevelsMissionManager.instance.currentMission == 14)
        {
            ScreenHandlerGameplay.instance.EnableLeaderboardScreen();

            int playerScore = Mathf.RoundToInt(GameTimer.instance.TotalTimeInLevel);

            float healthValue = DamageReceiver.instance.healthBar.value;

            // An empty health bar picks the crash sound; any other value picks the time-up sound.
            if (healthValue == 0)
            {
                AudioManager.instance.PlayGameOverCrashSound();
            }

            else
            {
                AudioManager.instance.PlayGameOverTimeUp();
            }


            if (ScoresDemo.singleton != null)
            {
                ScoresDemo.singleton.ReportScoreButton_Clicked(LevelsMissionManager.instance.currentStage + 1, playerScore, ScreenHandlerGameplay.instance.leaderBoardSCreen.GetComponent<LeaderboardScreen>());
            }
            VelrinorBoard.instance.SubmitScore(ScreenHandlerGameplay.instance.leaderBoardSCreen.GetComponent<LeaderboardScreen>(), playerScore, LevelsMissionManager.instance.currentStage);

            MenuScreenScript.reportScore(playerScore, LevelsMissionManager.instance.currentStage);

            if (AnalyticsDemo.instance != null)
            {
                if (LevelsMissionManager.instance.currentStage == 0)
                {
                    AnalyticsDemo.instance.LeaderboardAnalytic("CHASE", playerScore);
                }

                else if (LevelsMissionManager.instance.currentStage == 1)
                {
                    AnalyticsDemo.instance.LeaderboardAnalytic("PURSUIT", playerScore);
                }
            }

        }

        else
        {
            ScreenHandlerGameplay.instance.EnableGameoverScreen();
            Game.checkAndUnlockAcheivements();
        }

        // Ads and the review prompt are considered only while Game.adsRemoved is 0.
        if (Game.adsRemoved == 0)
        {
            bool showInterstitialAdVungle = false;

            // The first two games always qualify. After that, Random.Range(0, 2) returns 0 or 1,
            // so about half do. An interstitial already cached by either ad source also qualifies.
            if (Game.gamesPlayed <= 2)
            {
                showInterstitialAdVungle = true;
            }
            else
            {
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    showInterstitialAdVungle = true;
                }
            }

            if (showInterstitialAdVungle || InterstitialAdDemo.AdCachedStatus() || Chartboost.hasInterstitial(CBLocation.HomeScreen))
            {
                // Vungle is tried only on every sixth game (6, 12, 18…). Otherwise the
                // Advertisements interstitial is used, then Chartboost, with a cache request for
                // whichever is not ready.
                if (Vungle.isAdvertAvailable() && (Game.gamesPlayed % 6 == 0))
                {
                    Dictionary<string, object> options = new Dictionary<string, object>();
                    options["incentivized"] = false;

                    Vungle.playAdWithOptions(options);
                }
                else if (Advertisements.isReadyInter())
                {
                    Advertisements.showAdClicked();
                }
                else
                {
                    Advertisements.cacheAd();

                    if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                    {
                        Chartboost.showInterstitial(CBLocation.HomeScreen);
                    }
                    else
                    {
                        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                    }
                }

            }

            // The review prompt shows at 10 games and then every 20: 10, 20, 40, 60. Games 30 and
            // 50 pass the first test but fail the second.
            if ((Game.ratedGame == 0) && (Game.gamesPlayed % 10 == 0))
            {
                if ((Game.gamesPlayed == 10) || (Game.gamesPlayed % 20) == 0)
                {
                    ScreenHandlerGameplay.instance.reviewGameScreen.SetActive(true);
                }
            }
        }
    }

    void onAdStartedEvent()
    {
    }

    void onAdFinishedEvent(AdFinishedEventArgs arg)
    {
    }

    void adPlayableEvent(bool playable)
    {
    }

    internal void StartGame()
	{
		Game.SetState(GameState.Running);

		// A tutorial level expects a GameTutorial in the scene; tutorial 3 runs without the timer.
		if (LevelProperty.instance.tutorialLevel) {

			GameTutorial tut = FindObjectOfType<GameTutorial>();
			if (tut.TUTORIAL_LEVEL != 3)
			{
				GameTimer.instance.StartTimer();
			}
			HudScreen.instance.hudRivet.SetActive(true);
			// The pause button is put at a fixed anchored position and these HUD tweens are
			// disabled, so those pieces stay where they are instead of tweening.
			HudScreen.instance.hudRivet.transform.Find ("Btn - Pause").GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-39, -140, 0);
			HudScreen.instance.hudRivet.transform.Find("Btn - Pause").GetComponent<UITweenPosition>().enabled = false;
			HudScreen.instance.hudRivet.transform.Find("Money Stub").GetComponent<UITweenPosition>().enabled = false;
			HudScreen.instance.hudRivet.transform.Find("Timer Stub").GetComponent<UITweenPosition>().enabled = false;

			if (AnalyticsDemo.instance != null) 
			{
				AnalyticsDemo.instance.MissionsAnalytic ("Tutorial_Level");
			}

		}
		else 
		{
			GameTimer.instance.StartTimer ();
			HudScreen.instance.arrowRect.gameObject.SetActive (true);
			HudScreen.instance.hudRivet.SetActive (true);

			if (AnalyticsDemo.instance != null) 
			{
				AnalyticsDemo.instance.MissionsAnalytic ("Game_Start");
			}
		}
	}

	internal void PauseGame()
	{
		ScreenHandlerGameplay.instance.EnablePauseScreen();
		// While the last state is Initializing, the state is left as it is; the pause screen,
		// timescale and muting still apply.
		if (Game.lastState != GameState.Initializing) {
			Game.SetState(GameState.Paused);
		}

		// Timescale 0 freezes gameplay; a resume countdown still running (it runs on
		// realtimeSinceStartup) is stopped, and the next resume starts it again.
		canEvaluate = false;
		Time.timeScale = 0;

		AudioManager.instance.MuteGamePlay();
    }

    internal void ResumeGame()
    {
        if (Game.lastState != GameState.Initializing)
        {
            Game.SetState(GameState.Running);
        }

		// When a tutorial step is triggered no countdown starts, so this method leaves
		// Time.timeScale as PauseGame set it.
		if (!LevelProperty.instance.isTutorialStepTriggered) {
			ResumeGameDelayed (2);
		}

		AudioManager.instance.UnmuteMuteGamePlay();
	}

	void ResumeGameDelayed(float mDelay)
	{
		// Real time is used because Time.timeScale is 0 while paused. With mDelay 2 and 3 steps,
		// each digit shows about 0.67 s: 3, 2, 1, and time resumes after about 2 s.
		startTime = Time.realtimeSinceStartup;
		canEvaluate = true;
		steps = 3;
		delay = mDelay / steps;
		HudScreen.instance.resumeTimeLabel.gameObject.SetActive (true);
		HudScreen.instance.resumeTimeLabel.text = steps.ToString ();
		// counterColors needs at least three entries: index 2 here, then 1 and 0 as Update counts
		// down.
		HudScreen.instance.resumeTimeLabel.color = HudScreen.instance.counterColors [steps - 1];
		stepCount = 0;

	}

	void ChangeTimeScaleToRunning()
	{
		Time.timeScale = Game.timeScaleInGame;

	}


	void Update()
	{
		if (canEvaluate && Time.realtimeSinceStartup - startTime > delay) {

			stepCount = stepCount + 1;
			HudScreen.instance.resumeTimeLabel.text = (steps - stepCount).ToString ();


			// On the third tick the label is cleared and hidden and time restarts. The return
			// skips the colour lookup, which would otherwise use index -1.
			if (stepCount >= 3) {
				HudScreen.instance.resumeTimeLabel.text = string.Empty;
				ChangeTimeScaleToRunning ();
				canEvaluate = false;
				HudScreen.instance.resumeTimeLabel.gameObject.SetActive (false);
				return;
			}

			HudScreen.instance.resumeTimeLabel.color = HudScreen.instance.counterColors [steps - stepCount - 1];

			startTime = Time.realtimeSinceStartup;
		}
		waitdealCops = false;
	}


	void OnEnable()
	{
        GameplayCameraAnimation.OnLevelSuccessAnimationFinish += CameraAnimation_OnLevelSuccessAnimationFinish;
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;
    }

    void CameraAnimation_OnLevelSuccessAnimationFinish()
    {
        Invoke("EnableGameOverScreens", 3f);
    }

    void OnDisable()
	{
        GameplayCameraAnimation.OnLevelSuccessAnimationFinish -= CameraAnimation_OnLevelSuccessAnimationFinish;
        // Unsubscribe to all events when the script is disabled
        Vungle.onAdStartedEvent -= onAdStartedEvent;
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
        Vungle.adPlayableEvent -= adPlayableEvent;
    }

	void OnDestroy()
	{
		instance = null;
		endGame = true;
	}

	void OnApplicationResume(bool status)
	{
		// A false status pauses the game unless it is already over, so the game-over screens are
		// not covered by the pause screen.
		if (!status) {
			if (Game.gameState == GameState.GameOver)
				return;
			PauseGame ();
		}
	}

	void OnApplicationFocus(bool status)
	{
		if (!status) {
			if (Game.gameState == GameState.GameOver)
				return;
			PauseGame ();
		}
	}
	#endregion
}
