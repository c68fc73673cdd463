/*
 * Builds the result screen shown when a mission ends. Start reads the rating, health and time from
 * the level singletons, pays money into the vault, then takes a failure path or a success path. On
 * success it saves the stars and advances Game.selectedStage and Game.selectedMission to the next
 * mission. It also unlocks maps and special missions, may start the garage tutorial, and animates
 * the health bar draining into the cash label. On failure it pays only collected cash and counts
 * consecutive failures. The rewarded video handlers are static; they pay 500 into the vault and
 * reach this screen through ScreenHandlerGameplay to update its label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using ChartboostSDK;

/// <summary>
/// Game over / mission result screen.
/// </summary>
public class GameoverScreen : MonoBehaviour
{
    /// <summary>
    /// Shows remaining health; on success AnimateSlider drains it to zero while counting up the
    /// cash label.
    /// </summary>
    public Slider healthValue;
    public Text levelTimeText;
    public Text cashEarnedText;
    public Text gameOverText;
    public Text messageText;
    public StarsComponentHandler starHolder;
    [Header("Buttons")]
    public UITweenPosition nextButton;
    public UITweenPosition mainMenuButton;
    public UITweenPosition restartButton;
    public GameObject buttonAddMoney;

    [Header("Alert")]
    public GameObject garageAlert;

    /// <summary>
    /// Copies taken in Start: ShowGameoverText tests health, and cashEarned is the base that
    /// AnimateSlider and RefreshCashLabel count up from.
    /// </summary>
    float health;
    float levelTime;
    int cashEarned;
    [Header("Frames")]
    public GarageFrameProperty getMoreCashPanel;
    public GarageFrameProperty noVideoAdsPopUp;

    public UIScaleEffect garageBtn;
    public GameObject blackShade;
    public GameObject shareBtn;

    void Awake () 
    {
		// Stars stay hidden on a failure, because only the success path calls UpdateStars.
		starHolder.DeactivateStars ();
	}

	// Use this for initialization
	void Start () 
    {	
        // Rating is read first because it picks the completion payout: money[3 - starCount] means
        // 3 stars uses index 0 and 0 stars index 3, so money must hold at least four entries. A
        // failed mission earns no payout, so the label shows only the cash picked up.
        int starCount = LevelProperty.instance.ComputePlayerRating();
        health = DamageReceiver.instance.healthBar.value;
        levelTime = LevelProperty.instance.GetLevelCompleteTime;
        int levelCompletionMoney = LevelProperty.instance.money[3 - starCount];

        // Example: 120 picked up, 2 stars and money[1] of 300 give 420 on success but 120 on
        // failure.
        cashEarned = ScoreVelrinorManager.instance.moneyEarned + (GameManager.instance.isGameOver ? 0 : levelCompletionMoney);
        cashEarnedText.text = string.Format("{0} $", cashEarned);

        healthValue.value = health;

        if (GameManager.instance.isGameOver)
        {
            // On failure the label shows the timer's own text, and ShowGameoverText compares that
            // text with "0".
            levelTimeText.text = GameTimer.instance.timerText.text;
            if (nextButton != null)
                nextButton.gameObject.SetActive(false);
            Game.AddMoneyToVault(ScoreVelrinorManager.instance.moneyEarned);
            Game.SaveGameSettings();

            // With next hidden, restart and main menu are pinned at x 100 and -100; equal from and
            // to values keep the tweens from moving them.
            restartButton.fromPosition.x = 100.0f;
            restartButton.toPosition.x = 100.0f;
            restartButton.SetTransform();
            mainMenuButton.fromPosition.x = -100.0f;
            mainMenuButton.toPosition.x = -100.0f;
            mainMenuButton.SetTransform();

            ShowGameoverText();
            CheckLevelFailedCount();
            
        }
        else
        {
            gameOverText.text = string.Format("Mission {0} Accomplished !", LevelsMissionManager.instance.currentMission + 1);
            levelTimeText.text = string.Format("{0}s", levelTime);
            if (shareBtn)
            {
                shareBtn.SetActive(true);
            }
            messageText.transform.parent.gameObject.SetActive(false);
            starHolder.UpdateStars(starCount);

            // Copies the played mission into the saved selection. The block below advances it, and
            // ButtonRestart compares it with currentMission to tell that it moved.
            Game.selectedMission = LevelsMissionManager.instance.currentMission;
            Game.selectedStage = LevelsMissionManager.instance.currentStage;
            mainMenuButton.enabled = true;
            restartButton.enabled = true;
            nextButton.enabled = true;

            Game.SaveStarValue(Game.selectedStage, Game.selectedMission, starCount);
            // Health bonus is health times 1000, so 0.75 health pays 750; tutorial levels pay none
            // and hide main menu and restart.
            int completionReward = (int)(healthValue.value * 1000);
            if (LevelProperty.instance.tutorialLevel)
            {
                completionReward = 0;
                mainMenuButton.gameObject.SetActive(false);
                restartButton.gameObject.SetActive(false);
            }

            // The vault gets cash plus bonus, while the label so far shows only cashEarned;
            // AnimateSlider later counts up the bonus part on screen.
            Game.AddMoneyToVault(cashEarned + completionReward);

            // Examples: stage 0 mission 13 becomes stage 1 mission 0 (through -1 then ++), stage 1
            // mission 5 becomes mission 6, and stage 2 mission 13 or any stage of 3 or more stays
            // unchanged.
            if (Game.selectedStage < 3)
            {
                if (Game.selectedMission == 13 && Game.selectedStage < 2)
                {
                    Game.selectedStage++;
                    Game.selectedMission = -1;
                }
                if (Game.selectedMission < 13)
                {
                    Game.selectedMission++;
                }
            }
            // Unlocking the Maps
            Game.currentUnlockedMap = Mathf.Max(Game.currentUnlockedMap, Game.selectedStage);

            // Unlocking the Missions
            Game.SetMaxUnlockedMapLevels(Game.selectedStage);
            // Read back for the highest unlocked map, which may be later than the stage just
            // played.
            Game.currentUnlockedMission = Game.GetMaxUnlockedMapLevels(Game.currentUnlockedMap);

            EvaluateGarageUpdates();

            // Unlocking the Missions
            if (Game.selectedMission - 1 == 0)
            {
                // selectedMission is 1 here only when mission 0 of the same stage was just
                // cleared, since a stage rollover leaves it at 0. Clearing stage 0 sets
                // missionChaseUnlocked, and clearing stage 1 sets missionPursuitUnlocked.
                if (Game.selectedStage == 0)
                    {
                        Game.missionChaseUnlocked = 1;
                    }
                else if (Game.selectedStage == 1)
                    {
                        Game.missionPursuitUnlocked = 1;
                    }
            }
            if(LevelProperty.instance.tutorialLevel) 
            {
                // Only the third tutorial level can start the garage tutorial.
                if(GameObject.FindObjectOfType<GameTutorial>().TUTORIAL_LEVEL == 3)
                {
                    // carSequenceIndex holds 1-based positions, hence the -1 to index
                    // velriNorCars.
                    int currentGarageCarIndex = GameVariables.carSequenceIndex[Game.currentCarIndex] - 1;
                    VelriNorCarSettings.VelriNorCarSetting garageCar = VelriNorCarSettings.instance.velriNorCars[currentGarageCarIndex];
                    // A car whose health or gear ratio differs from its start values, or a car
                    // index of 12 or more, counts as the garage already visited.
                    if(garageCar.currentHealth != garageCar.starthealth || garageCar.currentGearRatio != garageCar.startGearRatio || Game.currentCarIndex >= 12)
                        {
                            Game.garageVisted = 1;
                        }
                    
                    // First time only: dim the screen, enable the garage button effect and flag
                    // the garage tutorial; setting garageVisted stops it repeating.
                    if (Game.garageVisted == 0)
                        {
                            blackShade.SetActive(true);
                            garageBtn.enabled = true;
                            Game.isGarageTutorial = true;
                            Game.garageVisted = 1;
                        }
                }
            }
            else
            {
                // Tutorial levels skip the drain animation, so their label keeps showing
                // cashEarned.
                StartCoroutine(AnimateSlider());
            }
            // One save after all success changes (stars, vault, selection, unlocks, garage flags).
            Game.SaveGameSettings();
        }
	}

    /// <summary>
    /// Picks the failure message. A timer reading of "0" means time ran out and zero health means a
    /// crash; in any other case the gameOverTextIndex already stored in GameVariables is used.
    /// </summary>
    void ShowGameoverText()
    {
        if (levelTimeText.text == "0")
        {
            GameVariables.gameOverTextIndex = 0;
            AudioManager.instance.PlayGameOverTimeUp();
        }
        else if (health == 0.0f)
        {
            GameVariables.gameOverTextIndex = 1;
            AudioManager.instance.PlayGameOverCrashSound();
        }
        messageText.text = GameVariables.gameOverTexts[GameVariables.gameOverTextIndex];
        gameOverText.text = string.Format("Mission {0} Failed !", LevelsMissionManager.instance.currentMission + 1);
        messageText.transform.parent.gameObject.SetActive(true);
    }
 
    public void OnBackButtonPressed()
    {
        this.gameObject.SetActive(false);
    }

    // Button actions here
    /// <summary>
    /// Action on restart button pressed
    /// </summary>
    public void ButtonRestart()
    {
        // Only after a success; after a failure the selection still names the played mission and
        // is reused as is.
        if (!GameManager.instance.isGameOver && Game.selectedMission != LevelsMissionManager.instance.currentMission)
        {
            // The saved selection was advanced on success unless it stayed put (mission 13 of stage
            // 2, any mission from stage 3 on), so restarting steps it back by one, undoing a stage
            // rollover from mission 0 to mission 13 of the previous stage.
            if (Game.selectedStage > 0 && Game.selectedMission == 0)
            {
                Game.selectedMission = 13;
                Game.selectedStage--;
            }
            else
                Game.selectedMission--;
        }
        // The loading screen is shown before the reload is requested; UnloadUnusedAssets then
        // frees assets the finished scene no longer references.
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        Application.LoadLevel(Application.loadedLevel);

        if (AudioManager.instance != null)
        {
            AudioManager.instance.buttonClickSound.Play();
            AudioManager.instance.StopGameplaySTK();
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Action on quit button pressed
    /// </summary>
    public void ButtonQuit()
    {
        ScreenHandlerGameplay.instance.EnableGameQuitScreen();
    }
    
    /// <summary>
    /// Action on main menu button pressed
    /// </summary>
    public void ButtonMainMenu()
    {
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        Application.LoadLevel("MainMenu");
        if (AudioManager.instance != null)
        {
            AudioManager.instance.buttonClickSound.Play();
            AudioManager.instance.StopGameplaySTK();
        }
    }

    /// <summary>
    /// Action on next level button pressed
    /// </summary>
    public void ButtonNextLevel()
    {
        // Reloads the same scene as ButtonRestart but keeps the selection that Start advanced.
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        Application.LoadLevel(Application.loadedLevel);
        if (AudioManager.instance != null)
        {
            AudioManager.instance.buttonClickSound.Play();
            AudioManager.instance.StopGameplaySTK();
        }
    }

    /// <summary>
    /// Example: health 0.5 gives 50 steps of 0.02 s. The slider falls from 0.5 to 0, and the label
    /// rises by 10 per step, 500 in all, over about one second.
    /// </summary>
    IEnumerator AnimateSlider()
    {
        float sliderValue = healthValue.value;
        int steps = (int)(sliderValue * 100);
        float duration = 1.0f;
        float miniSteps = duration / steps;
        // Starts 2 seconds after Start, then plays the cash sound once for the whole count.
        yield return new WaitForSeconds(2.0f);
        AudioManager.instance.cashAdditionSound.Play();
        float actualValue = steps;
        float mCash = cashEarned;
        for (int i = 0; i < steps; ++i)
        {
            actualValue--;
            healthValue.value = actualValue / 100;
            mCash += 10.0f;
            cashEarnedText.text = string.Format("{0} $", mCash);
            yield return new WaitForSeconds(miniSteps);
        }
    }

    public void ButtonGarageScreen()
    {
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        Application.LoadLevel("MainMenu");
        AudioManager.instance.buttonClickSound.Play();
        // Loads the main menu with Game.currentScreen set to Garage, not the default screen.
        Game.currentScreen = GameScreens.Garage;
    }

    public void ButtonGetMoreCash()
    {
        getMoreCashPanel.ActivateObject();
        AudioManager.instance.buttonClickSound.Play();
    }

    public void AddMoreCashInInventory()
    {
        AudioManager.instance.buttonClickSound.Play();
        // Chartboost is tried first, then Unity Ads, and only when neither has a video does the
        // no-video popup open.
        if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
        {
            // The handler removes itself after one completion; removing it first keeps it attached
            // once when an earlier video was closed before completing.
            Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
            Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;
            Chartboost.showRewardedVideo(CBLocation.HomeScreen);

        }
        else if (VelrinorUnityAds.isReady(VelrinorUnityAds.ZoneRewardString))
        {
            ShowOptions options = new ShowOptions();
            // Unity Ads reports through the callback given with each show, so there is no event
            // handler to detach.
            options.resultCallback = HandleShowResult;
            VelrinorUnityAds.ShowAds(VelrinorUnityAds.ZoneRewardString, options);
        }
        else
        {
            noVideoAdsPopUp.ActivateObject();
        }
    }

    /// <summary>
    /// Static so it can stay attached to the Chartboost event. It pays 500, counts the video, and
    /// updates the label through the screen held by ScreenHandlerGameplay when that exists.
    /// </summary>
    public static void HandledidCompleteRewardedVideo(CBLocation location, int reward)
    {
        Game.AddMoneyToVault(500);
        Game.SaveGameSettings();
        Game.videoAdsCount++;
        Game.SaveVideoAdsCount();
        if (ScreenHandlerGameplay.instance != null)
            ScreenHandlerGameplay.instance.gameOverScreen.GetComponent<GameoverScreen>().CallbackCashAdded();
        Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
    }

    /// <summary>
    /// Only a finished video pays; skipped or failed ones just log.
    /// </summary>
    public static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Game.AddMoneyToVault(500);
                Game.SaveGameSettings();
                Game.videoAdsCount++;
                Game.SaveVideoAdsCount();
                if (ScreenHandlerGameplay.instance != null)
                    ScreenHandlerGameplay.instance.gameOverScreen.GetComponent<GameoverScreen>().CallbackCashAdded();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void CallbackCashAdded()
    {
        RefreshCashLabel();
    }

    void RefreshCashLabel()
    {
        // Adds the same 500 the video handlers paid into the vault and redraws the label from
        // cashEarned.
        cashEarned += 500;
        float cashValue = cashEarned;
        cashEarnedText.text = string.Format("{0} $", cashValue);

    }

    /// <summary>
    /// Counts consecutive failures of one mission: failing mission 4 three times in a row gives 3,
    /// and failing a different mission resets the count to 1.
    /// </summary>
    void CheckLevelFailedCount()
    {
        if (Game.selectedMission != Game.lastMissionPlayed)
        {
            Game.levelFailedCount = 1;
        }
        else
        {
            Game.levelFailedCount++;
        }

        Game.lastMissionPlayed = Game.selectedMission;
    }

    public void BtnShareGame()
    {
        Debug.Log("BTn Share game");
        SocialDemo.shareGameText();
    }

    /// <summary>
    /// Runs on success only. The alert is shown at most once while Game.showGarageAlert stays false
    /// and totalMoney has reached minUpgradeCash; it then moves focus to the garage button.
    /// </summary>
    private void EvaluateGarageUpdates()
    {
        if (garageAlert == null)
            return;

        // Hidden first on every call, so it shows only when the condition below holds.
        garageAlert.SetActive(false);

        if (Game.showGarageAlert == false && Game.totalMoney >= Game.minUpgradeCash)
        {

            Game.showGarageAlert = true;
            garageAlert.SetActive(true);
            EventSystem.current.SetSelectedGameObject(garageBtn.gameObject);
        }

    }

    void OnEnable()
    {
        if (restartButton.gameObject.activeSelf)
        {
            EventSystem.current.SetSelectedGameObject(restartButton.gameObject);
        }
        // Checked after restart so that the next button takes focus whenever it stays visible
        // (Start hides it after a failure).
        if (nextButton.gameObject.activeSelf && !GameManager.instance.isGameOver)
        {
            EventSystem.current.SetSelectedGameObject(nextButton.gameObject);
        }
    }
}
