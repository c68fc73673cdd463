/*
 * Runs the leaderboard screen in two modes chosen by MAIN_MENU_SCREEN. After a run, Start fills
 * the run summary, raises the stored best time for the stage, counts the play and banks the run's
 * money, then saves. In the main menu it loads the chase board instead. The arrow buttons page
 * through the board through VelrinorBoard, using board index 0 for chase and 1 for pursuit. The
 * tab buttons switch between the social and global panels, found as the parents of the first entry
 * in each array.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LeaderboardScreen : MonoBehaviour
{

	int startIndex, endIndex;
	public LBEntryStub[] socialEntries;
	public LBEntryStub[] globalEntries;	
	public GameObject socialBtnIndicator;
	public GameObject globalBtnIndicator;
	public Text rankText;
	public Text levelTimeText;
	public Text cashEarnedText;
	public Text dropsMadeText;
	public Button backButton;
	public bool MAIN_MENU_SCREEN;
	public bool chaseLeaderboardShown = true;
	public LBEditScreen editScreen;
	public UITweenPosition frame;

	public Image googlePlusButtonPosition;
	public GameObject googleplayGamesentry;
	public GameObject googleplayGamesentryFrame;
	
	// Use this for initialization
	void Awake ()
	{
		if (googleplayGamesentry) {
			googleplayGamesentry.gameObject.SetActive(true);
		}else if(googleplayGamesentry)
		{
			googleplayGamesentry.gameObject.SetActive(false);
		}
		
	}

	#region Original leaderboard functions

	void Start ()
	{
		// Banking moneyEarned and saving happens once per Start, so each results screen adds the
		// run's cash to the vault a single time.
		if (!MAIN_MENU_SCREEN) {		

			int currentScore = Mathf.RoundToInt (GameTimer.instance.TotalTimeInLevel);	
			float earnedCash = ScoreVelrinorManager.instance.moneyEarned;
			int checkpointCount = ScoreVelrinorManager.instance.chkPointCount;
			cashEarnedText.text = string.Format ("{0} $", earnedCash);
			levelTimeText.text = currentScore.ToString ();
			dropsMadeText.text = checkpointCount.ToString ();

			if (LevelsMissionManager.instance.currentStage == 0) {
				Game.endlessChaseScore = Mathf.Max(Game.endlessChaseScore,currentScore);
				// The analytics event fires only on chase runs that passed at least two
				// checkpoints.
				if(ScoreVelrinorManager.instance.chkPointCount >= 2 && AnalyticsDemo.instance != null)
					AnalyticsDemo.instance.SendAnalyticsResult("Endless_Second_Point_Cleared");
			} 
			else if(LevelsMissionManager.instance.currentStage == 1)
			{
				Game.endlessPursuitScore = Mathf.Max(Game.endlessPursuitScore,currentScore);
			}

			Game.achEndlessPlaysCount++;
			Game.AddMoneyToVault (ScoreVelrinorManager.instance.moneyEarned);
			Game.SaveGameSettings ();
		} else {
			chaseLeaderboardShown = true;
            LoadEndlessChaseLeaderboard();
            
		}
		
		InitList ();
		
	}

	internal void UpdateRankText (string mRank)
	{
		rankText.text = mRank;
	}

	
	private void InitList ()
	{
		// The global tab is the default panel when the screen opens.
		globalEntries[0].transform.parent.gameObject.SetActive (true);
		HighlightGlobalBtnIndicator ();
	}
	
	private void RefreshList ()
	{		
	}
	
	public void DownArrow ()
	{
		// Velrinor Updated fetching data

		if (this.chaseLeaderboardShown) {
			// Board 0 is chase and board 1 is pursuit, and true requests the next page down.
			VelrinorBoard.instance.fetchNextScore(this,0,true);

		} else {
			VelrinorBoard.instance.fetchNextScore(this,1,true);

		}
    }
	
	public void UpArrow ()
	{
		// Velrinor Updated fetching data
		
		if (this.chaseLeaderboardShown) {
			VelrinorBoard.instance.fetchNextScore(this,0,false);
		} else {
			VelrinorBoard.instance.fetchNextScore(this,1,false);
		}

	}

	
	#endregion
	
	public void OnBackButtonPressed ()
	{
		ScreenHandlerMainMenu.instance.EnableMainMenuScreen ();
		gameObject.SetActive (false);
	}
	
	public void OnMoreButtonPressed ()
	{
		if (ScoresDemo.singleton != null) {
			ScoresDemo.singleton.ShowLeaderboardsButton_Clicked ();
		}
	}
	
	public void ButtonSocialClicked ()
	{
		//If Social-Tab is clicked, Set Friends-Panel Visible & Global-Panel Disable.
		socialEntries[0].transform.parent.gameObject.SetActive (true);
		globalEntries[0].transform.parent.gameObject.SetActive (false);
		HighlightSocialBtnIndicator ();
	}
	
	public void BtnGlobalClicked ()
	{
		//If Global-Tab is clicked, Set Friends-Panel Disable & Global-Panel Visible.
		socialEntries[0].transform.parent.gameObject.SetActive (false);
		globalEntries[0].transform.parent.gameObject.SetActive (true);
		HighlightGlobalBtnIndicator ();
	}
	
	private void HighlightSocialBtnIndicator ()
	{
		socialBtnIndicator.SetActive (true);
		globalBtnIndicator.SetActive (false);
	}

	private void HighlightGlobalBtnIndicator ()
	{
		socialBtnIndicator.SetActive (false);
		globalBtnIndicator.SetActive (true);
	}

	public void ButtonRestart ()
	{
		ScreenHandlerGameplay.instance.EnableLoadingScreen ();
		// Reloading the currently loaded scene restarts the same level.
		Application.LoadLevel (Application.loadedLevel);
		if (AudioManager.instance != null) {			
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopGameplaySTK ();
		}
		Resources.UnloadUnusedAssets ();
	}
	
	public void ButtonQuit ()
	{
		ScreenHandlerGameplay.instance.EnableGameQuitScreen ();
	}
	
	public void ButtonMainMenu ()
	{
		ScreenHandlerGameplay.instance.EnableLoadingScreen ();
		Application.LoadLevel ("MainMenu");
		if (AudioManager.instance != null) {			
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopGameplaySTK ();
		}
	}
	
	#region our functions
	public void ToggleChasePursuitLeaderboard()
	{
        
        // The flag is flipped first, so each press loads the board other than the one shown
        // before.
        chaseLeaderboardShown = !chaseLeaderboardShown;
		
        if (chaseLeaderboardShown) {
            LoadEndlessChaseLeaderboard();
        } else {
            LoadEndlessPursuitLeaderboard();
        }
    }

    public void LoadEndlessChaseLeaderboard()
    {
        // A zero score is submitted for the chosen board, followed by a request through
        // ScoresDemo. ScoresDemo numbers the boards 1 and 2, whereas VelrinorBoard numbers them 0
        // and 1.
        VelrinorBoard.instance.SubmitScore(this, 0f, 0);
        if (ScoresDemo.singleton != null) {
            ScoresDemo.singleton.requestScoreButton_Clicked(1, this);
        }
    }
    
    public void LoadEndlessPursuitLeaderboard()
    {
        VelrinorBoard.instance.SubmitScore(this, 0f, 1);
        if (ScoresDemo.singleton != null) {
            ScoresDemo.singleton.requestScoreButton_Clicked(2, this);
		}
    }
	
	public void BtnEditNameLeaderboard()
	{
		// The current stored name and email are copied in before the edit panel opens.
		editScreen.nameInput.text = VelrinorBoard.PlayerName;
		editScreen.emailInput.text = VelrinorBoard.EmailId;

		editScreen.gameObject.SetActive (true);
	}
	// Updates the Google Play Games button position in each score screen
	public void OnEnable ()
	{		
		if (frame && frame.gameObject.activeSelf) {
			frame.PlayForwardDelayed ();
		}
		if (ScoresDemo.singleton != null && googlePlusButtonPosition != null) {

			ScoresDemo.positionGPlus = googlePlusButtonPosition.rectTransform.position;
			// The button's screen position is moved 32 units, scaled by the root's scale, to the
			// left.
			ScoresDemo.positionGPlus.x = googlePlusButtonPosition.rectTransform.position.x 
					-32f * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
			// y is reflected about the root's y and then lowered by 32 scaled units: with the root
			// at 540, the button at 900 and scale 1, the result is 2*540-900-32 = 148.
			ScoresDemo.positionGPlus.y = 
					googlePlusButtonPosition.rectTransform.root.transform.position.y*2f - googlePlusButtonPosition.rectTransform.position.y // invert
					-32f * googlePlusButtonPosition.rectTransform.root.transform.localScale.y;
			
			ScoresDemo.singleton.GooglePlusUpdate(true);
		}

		// The back button receives focus so controller or keyboard navigation starts there.
		EventSystem.current.SetSelectedGameObject (backButton.gameObject);

	}
	
	public void OnDisable ()
	{
	}

	public void ResetUpdateRanksGlobal()
	{
		// Clears the rank-change arrows on every global row before new ranks are applied.
		for(int i = 0; i < globalEntries.Length; i++)
		{
			globalEntries [i].ResetUpdateRanks();
		}
	}

	#endregion	
	
	#region social
	public void BtnShareGame()
	{
		// Both branches share the same text and differ only in the log line.
		if (MAIN_MENU_SCREEN) {
			Debug.Log ("BTn Share game main meu");
			SocialDemo.shareGameText();
			
		} else 
		{
			Debug.Log ("BTn Share game endless game");
			SocialDemo.shareGameText();
		}
	}
	
	#endregion
	
	
}
