/*
 * Pause menu. While enabled it hides the HUD and shows a snapshot of the timer, cash and health
 * copied from the timer, HUD and damage singletons; disabling it brings the HUD back through
 * ScreenHandlerGameplay. The resume, main menu and restart buttons first close it through
 * OnBackButtonPressed, then resume play or load a scene. The music toggle flips a state of 1 or -1
 * that both places the switch knob and is saved as Game.musicMuted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// In-game pause menu.
/// </summary>
public class PauseScreen : MonoBehaviour
{   
    public Text missionText;
    public Text timeValue;
    public Text moneyValue;
    public Slider healthSliderValue;
    public GameObject selectButton;
    public RectTransform musicBtn;

    /// <summary>
    /// Holds 1 or -1; the sign sets the knob side and is stored as Game.musicMuted.
    /// </summary>
    int musicBtnState = 1;

    void Start()
    {
        // Indexed by currentMission, so levelStartDialogue needs an entry for every mission index,
        // including 14.
        missionText.text = GameVariables.levelStartDialogue[LevelsMissionManager.instance.currentMission];
    }

    void Update()
    {

    }

    public void OnBackButtonPressed()
    {
        this.gameObject.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }

    // Button actions here
    /// <summary>
    /// Action on resume button pressed
    /// </summary>
    public void BtnResumeGame()
    {
        // Closing first makes OnDisable re-enable the HUD before the game resumes.
        OnBackButtonPressed();
        GameManager.instance.ResumeGame();
    }

    /// <summary>
    /// Action on main menu button pressed
    /// </summary>
    public void BtnMainMenu()
    {
        OnBackButtonPressed();
        Application.LoadLevel("MainMenu");
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        // The scene load completes on a later frame, so setting timeScale after the call still
        // applies before the next scene runs.
        Time.timeScale = Game.timeScaleInGame;
    }


    public void BtnRestartGame()
    {
        OnBackButtonPressed();
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        Application.LoadLevel(Application.loadedLevelName);
        Time.timeScale = Game.timeScaleInGame;
    }
    void OnEnable()
    {
        ScreenHandlerGameplay.instance.hudScreen.SetActive(false);
        timeValue.text = GameTimer.instance.timerText.text;
        moneyValue.text = HudScreen.instance.moneyLabel.text;
        healthSliderValue.value = DamageReceiver.instance.healthBar.value;

        musicBtnState = Game.musicMuted;
        // A state of 1 puts the knob at x 20 and -1 at x -20.
        musicBtn.anchoredPosition = new Vector2(20 * musicBtnState, 0);

        EventSystem.current.SetSelectedGameObject(selectButton);
    }

    void OnDisable()
    {
        ScreenHandlerGameplay.instance.EnableGameplayHUDScreen();
    }

    public void ToggleMusicButton()
    {
        musicBtnState *= -1;
        musicBtn.anchoredPosition = new Vector2(20 * musicBtnState, 0);
        Game.musicMuted = musicBtnState;
        if (AudioManager.instance != null)
        {
            AudioManager.instance.MuteUnmuteAudio();
            // A value of 1 is treated as muted: gameplay audio is muted and the click is still
            // played.
            if (Game.musicMuted == 1)
            {
                AudioManager.instance.MuteGamePlay();
                AudioManager.instance.buttonClickSound.Play();
            }
        }
        Game.SaveMusicStatus();


    }

}
