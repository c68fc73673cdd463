/*
 * Holds the gameplay screen objects and shows them through internal methods; the static instance
 * set in Awake lets other screens and the static ad callbacks reach them. Start hides the loading
 * screen half a second after the scene starts. Update maps the Escape key, which Unity also raises
 * for the Android back button, to closing the topmost open panel. During play that key pauses the
 * game instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Switches between the gameplay screens and handles the back key.
/// </summary>
public class ScreenHandlerGameplay : MonoBehaviour {
    public static ScreenHandlerGameplay instance;
	public GameObject hudScreen;
	public GameObject pauseScreen;
	public GameObject gameOverScreen;
    public GameObject loadingScreen;
    public GameObject quitScreen;
    public GameObject dialogScreen;
    public GameObject leaderBoardSCreen;
    public GameObject leaderboardStatsScreen;

    public GameObject reviewGameScreen;
    public Text userMessageLabel;
    public TutorialScreen tutorialScreen;

    void Awake () 
    {
        instance = this;
	}

	// Use this for initialization
	IEnumerator Start () 
    {
        // Keeps the loading screen up for the first 0.5 s of the new scene.
        yield return new WaitForSeconds(0.5f);
        if (loadingScreen)
		loadingScreen.SetActive (false);
	}
    
	void Update () 
	{
        if (Input.GetKeyDown (KeyCode.Escape)) 
        {
            // Priority on the back key: review prompt, then the get-more-cash panel, leaderboard
            // edit, leaderboard stats, the leaderboard itself and finally the game over screen;
            // each handled case returns.
            if (reviewGameScreen.activeSelf)
            {
				reviewGameScreen.SetActive (false);
                return;
            }
            if (Game.gameState == GameState.GameOver) {
                if (gameOverScreen.GetComponent<GameoverScreen>().getMoreCashPanel.gameObject.activeSelf)
                {
                    gameOverScreen.GetComponent<GameoverScreen>().getMoreCashPanel.DeactivateObject();
                    return;
                }
                else if (leaderBoardSCreen.activeSelf)
                {
                    if (leaderBoardSCreen.GetComponent<LeaderboardScreen>().editScreen.gameObject.activeSelf)
                    {
                        leaderBoardSCreen.GetComponent<LeaderboardScreen>().editScreen.gameObject.SetActive(false);
                        return;
                    }

                    if (leaderboardStatsScreen.activeSelf)
                    {
                        leaderboardStatsScreen.GetComponent<EndlessDialogueScreen>().BtnNext();
                        return;
                    }
                    leaderBoardSCreen.GetComponent<LeaderboardScreen>().ButtonMainMenu();
                    return;
                }
                if (gameOverScreen.activeSelf)
                {
                    gameOverScreen.GetComponent<GameoverScreen>().ButtonMainMenu();
                }
            }
            else {
                // Outside game over the key always calls PauseGame, even when the pause screen is
                // already open.
                GameManager.instance.PauseGame();
            }
        }
	}

	internal void EnableGameplayHUDScreen () 
    {
		hudScreen.SetActive (true);
		// Restores keyboard or controller focus to the EventSystem's first selected object after
		// other screens moved it.
		EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
	}
	
	internal void EnablePauseScreen () 
    {
        pauseScreen.SetActive (true);
	}

	internal void EnableGameoverScreen () 
    {
		gameOverScreen.SetActive (true);
	}

    internal void EnableLoadingScreen()
    {
        loadingScreen.SetActive(true);
        // Random.Range with integers excludes the upper bound, so any hint index from 0 to Length
        // - 1 can be picked.
        string hint = GameVariables.loadingHints[Random.Range(0, GameVariables.loadingHints.Length)];
        loadingScreen.GetComponent<GarageFrameProperty>().SetTextValue( hint );
    }

    internal void EnableLeaderboardScreen()
    {
        leaderBoardSCreen.SetActive(true);
    }

    internal void EnableGameQuitScreen()
    {
        quitScreen.SetActive(true);
    }

    internal void EnableDialogueScreen()
    {
        dialogScreen.SetActive(true);
    }

    internal void EnableTutorialScreen()
    {
        tutorialScreen.gameObject.SetActive(true);
    }
    void OnDestroy () {
        instance = null;
    }
}
