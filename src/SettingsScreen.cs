using UnityEngine;

public class SettingsScreen : MonoBehaviour {

	public static SettingsScreen instance;
	public RectTransform musicBtn; 
	public RectTransform soundBtn; 
	public RectTransform qualityBtn; 
	
	private int musicBtnState = +1;
	private int soundBtnState = +1;
	private int qualityBtnState = +1;

	public UITweenPosition frame;
    public UnityEngine.UI.Image googlePlusButtonPosition;

    void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		//for music and sound
		musicBtnState = Game.musicMuted;
		musicBtn.anchoredPosition = new Vector2(20 * musicBtnState, 0);
		soundBtn.anchoredPosition = new Vector2(20 * soundBtnState, 0);
		qualityBtn.anchoredPosition = new Vector2(20 * qualityBtnState, 0);
	}

	void OnEnable()
	{
		if (frame)
			frame.PlayForwardDelayed();

        if (ScoresDemo.singleton != null)
        {

            ScoresDemo.positionGPlus = this.googlePlusButtonPosition.rectTransform.position;
            ScoresDemo.positionGPlus.x = this.googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
            ScoresDemo.positionGPlus.y = (((googlePlusButtonPosition.rectTransform.root.transform.position.y) * 2) - this.googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y);
            ScoresDemo.singleton.GooglePlusUpdate(true);
        }

		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(musicBtn.gameObject);
	}

	public void OnBackButtonPressed()
	{
		ScreenHandlerMainMenu.instance.EnableMainMenuScreen ();
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void BtnDisableSettingsScreen ()
	{

		frame.PlayReverse();
	}

	public void BtnShareGame()
	{
		SocialDemo.shareGameText ();
	}

	public void ToggleSoundButton ()
	{
		soundBtnState *= -1;

		soundBtn.anchoredPosition = new Vector2 (20 * soundBtnState, 0);
		AudioManager.instance.buttonClickSound.Play ();
	}
	
	public void ToggleMusicButton ()
	{			
		musicBtnState *= -1;
		
		musicBtn.anchoredPosition = new Vector2 (20 * musicBtnState, 0);
		Game.musicMuted = musicBtnState;
		AudioManager.instance.MuteUnmuteAudio();
		AudioManager.instance.buttonClickSound.Play ();
		
		Game.SaveMusicStatus ();
	}

	public void ToggleQualitySettingButton ()
	{	
		qualityBtnState *= -1;
		
		qualityBtn.anchoredPosition = new Vector2 (20 * qualityBtnState, 0);
		AudioManager.instance.buttonClickSound.Play ();
	}

	/// <summary>
	/// social buttons methods;
	/// </summary>
	
	public void BtnFacebook ()
	{
		AudioManager.instance.buttonClickSound.Play ();
		Application.OpenURL ("https://www.facebook.com/examplestudio");
	}

	public void BtnTwitter ()
	{
		AudioManager.instance.buttonClickSound.Play ();
		Application.OpenURL ("https://twitter.com/examplestudio");
	}

	public void BtnRateGame ()
	{
		RateGameHotfoot.RateNowStatic();
	}
	public void BtnMoreGames ()
	{
		AudioManager.instance.buttonClickSound.Play ();
		string url = string.Empty;
#if UNITY_ANDROID
		url = "https://play.google.com/store/search?q=pub:EXAMPLESTUDIO";
#elif UNITY_IOS || UNITY_IPHONE
		url = "https://itunes.apple.com/us/artist/examplestudio/id0000000000";
#endif
		Application.OpenURL (url);
	}

	void OnDestroy()
	{

		instance = null;
	}
	public void OnDisable() 
	{
	}
}
