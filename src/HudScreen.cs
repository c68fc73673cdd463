/*
 * Drives the in-game HUD. Start binds the minimap blip and the speed source to the hero car, and
 * Update shows speed in steps of 10. Other gameplay code calls the internal methods to update
 * cash, the checkpoint count and the popup texts. A static instance, set in Awake and cleared in
 * OnDestroy, is how PauseScreen reads moneyLabel. Enabling the HUD passes false to the ad
 * visibility call and disabling it passes true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// In-game heads-up display.
/// </summary>
public class HudScreen : MonoBehaviour
{
    public static HudScreen instance;
	public Text speedLabel;
	public Text moneyLabel;
	public Text resumeTimeLabel;
	public Text checkpointLabel;
	public RectTransform arrowRect;
	public Blip playerBlip;
	public Slider healthSlider;
	public RectTransform sliderRect;
	internal VehicleParent vp;

	[Header ("Unity - Animations")]
	public Animation dropMadeText;
	public Animation outOfTimeText;
	public Animation greatDriftText;
	public Animation timeUpAnimation;
	public GameObject hudRivet;

	[Header ("Animated Text")]
	public Text animatedMoneyLabel;
	public UITweenPosition animatedMoneyTween;
	/// <summary>
	/// Fetched in Start from the tween's object; its faderState decides how AnimateBonusMoneyStub
	/// merges amounts.
	/// </summary>
	UIFaderScript animatedMoneyFader;
	public Text nearMissMoneyLabel;
	public UITweenPosition nearMissMoneyTween;
	public Text addTimerLabel;
	public UITweenPosition addTimerTween;

	public UIFaderScript dropMadeFader;

	public GameObject endlessTimerStub;

	[Header ("Control Buttons")]
	public GameObject leftButton;
	public GameObject rightButton;

	[Header ("Tutorial Helpers")]
	public GameObject minimapHelp;
	public GameObject cashHelp;
	public GameObject timerHelp;

    public Color[] counterColors;
	/// <summary>
	/// Running total shown by the bonus popup while it is still on screen.
	/// </summary>
	private int bufferCash;



	private float maxSpeed = 100.0f;
	/// <summary>
	/// -1 never matches a real tens value, so the first Update always writes the label.
	/// </summary>
	private int lastSpeedValue = -1;

	void Awake () 
	{
        instance = this;
		// Rivet and arrow start hidden; Update hides the arrow again once the game is over.
		hudRivet.SetActive (false);
		arrowRect.gameObject.SetActive (false);
	}

	void Start () 
	{
		playerBlip.target = HeroCarProperty.instance.transform;
		vp = HeroCarProperty.instance.transform.GetComponent<VehicleParent> ();

		animatedMoneyFader = animatedMoneyTween.gameObject.GetComponent<UIFaderScript> ();
		sliderRect = healthSlider.gameObject.GetComponent<RectTransform> ();

		// Mission 14 shows the endless timer stub and every other mission hides it.
		if (LevelsMissionManager.instance.currentMission == 14) { // For endless.
			endlessTimerStub.SetActive (true);
		} else {
			endlessTimerStub.SetActive (false);
		}
	}
    
    void Update()
    {
        // After game over the speed label stops updating.
        if (Game.gameState == GameState.GameOver)
        {
			if (arrowRect.gameObject.activeSelf) 
            {
				arrowRect.gameObject.SetActive (false);
			}
            return;
        }
        // velMag times 2.23694 converts metres per second to miles per hour: 20 m/s gives 44.7,
        // rounded to 45.
        float currentSpeed = Mathf.Round(vp.velMag * 2.23694f);
        
        // Integer division keeps only the tens, so 45 gives 4 and the label reads "40"; the text
        // is rebuilt only when that value changes.
        if (lastSpeedValue != (int)currentSpeed / 10)
        {
            lastSpeedValue = (int)currentSpeed / 10;
            
            speedLabel.text = (lastSpeedValue * 10).ToString ();
        }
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
        ScreenHandlerGameplay.instance.EnableLoadingScreen();
        // Requested after the loading screen is shown so the reload starts behind it;
        // ButtonRestart11 reloads without it.
        Application.LoadLevel(Application.loadedLevel);
        AudioManager.instance.buttonClickSound.Play();
    }
    public void ButtonPauseGame()
    {
        GameManager.instance.PauseGame();
        AudioManager.instance.buttonClickSound.Play();
    }

    /// <summary>
    /// Action on restart button pressed
    /// </summary>
    public void ButtonRestart11()
    {
        Application.LoadLevel(Application.loadedLevel);
        AudioManager.instance.buttonClickSound.Play();
    }

	/// <summary>
	/// Restarts the popup with this amount only, without touching bufferCash, unlike
	/// AnimateBonusMoneyStub.
	/// </summary>
	internal void UpdateAnimatedText (int mCash) 
	{
		animatedMoneyLabel.text = "+ $" + mCash.ToString();
		animatedMoneyLabel.gameObject.SetActive (true);
		animatedMoneyTween.gameObject.SetActive (true);
		animatedMoneyTween.PlayForward ();
	}

	internal void UpdateNearMissCashValue (int mCash) 
	{
		nearMissMoneyLabel.text = "+ $" + mCash.ToString();
        // The text updates even while the HUD is inactive, but the tween plays only when the HUD
        // object is active.
        if (gameObject.activeSelf)
        {
            AnimateNearMissCashValue();
        }
	}

	private void AnimateNearMissCashValue()
    {
        nearMissMoneyLabel.gameObject.SetActive (true);
		nearMissMoneyTween.gameObject.SetActive (true);
		nearMissMoneyTween.PlayForward ();
	}


	internal void AnimateBonusMoneyStub (int mCash) 
	{
		animatedMoneyLabel.gameObject.SetActive (true);
		// A negative fader state starts a new popup amount; while the popup is showing or fading,
		// new cash is added to the buffered amount.
		if (animatedMoneyFader.faderState < 0) {
			animatedMoneyTween.gameObject.SetActive (true);
			animatedMoneyTween.PlayForward ();
			bufferCash = 0;
			animatedMoneyLabel.text = "+ $" + mCash.ToString ();
            bufferCash = mCash;
		}

		else if (animatedMoneyFader.faderState == 1) {
			animatedMoneyFader.StartFading ();
			// mCash += bufferCash, then the sum goes back to bufferCash: buffer 200 plus 50 gives
			// 250 in both, shown as "+ $250".
			bufferCash = mCash += bufferCash;
			animatedMoneyLabel.text = "+ $" + mCash.ToString ();
		}

		else if (animatedMoneyFader.faderState == 0) {

			bufferCash = mCash += bufferCash;
			animatedMoneyLabel.text = "+ $" + mCash.ToString ();
		}
	}

	internal void UpdateCashLabel (int mCash) 
	{
        moneyLabel.text = mCash.ToString();
	}

	/// <summary>
	/// Shows the checkpoint panel the first time, then writes the count as "x3" and plays the
	/// drop-made and "+ 20s" popups.
	/// </summary>
	internal void UpdateCheckPointLabel (int chkPointCount) 
	{
		if (!checkpointLabel.transform.parent.gameObject.activeSelf)
			checkpointLabel.transform.parent.gameObject.SetActive (true);
		checkpointLabel.text = string.Format ("x{0}", chkPointCount);
		AnimateDropMadeText ();
		AnimateTimerGlow ();
	}

	private void AnimateTimerGlow () 
	{
		// Fixed text; the amount is not taken from any value here.
		addTimerLabel.text = "+ 20s";
		addTimerTween.gameObject.SetActive (true);
		addTimerTween.PlayForward ();
	}

	private void AnimateDropMadeText () 
	{
		dropMadeFader.gameObject.SetActive (true);
		dropMadeFader.StartFading ();
	}
	

	/// <summary>
	/// Speed in mph as a fraction of maxSpeed: 22.35 m/s is about 50 mph, giving 0.5.
	/// </summary>
	private float SpeedSliderValue {
		get {
			return vp.velMag * 2.23694f / maxSpeed;
		}
	}

	/// <summary>
	/// Unlike the label in Update, this is not stepped by tens: 44.7 mph gives "45".
	/// </summary>
	private string SpeedString {
		get {
			return (vp.velMag * 2.23694f).ToString ("0");
		}
	}

	void OnEnable () 
	{
        Advertisements.visibilityChangeAd(false);
    }
	void OnDisable () 
	{
        Advertisements.visibilityChangeAd(true);
    }

    internal void DisableDropMadeText() 
	{
	}

    void OnDestroy () {
        instance = null;
    }
}
