/*
 * Drives the dialogue panel shown around a level. At start it picks a portrait and the opening
 * line for the current stage and mission and hands the line to a typewriter. Player taps first
 * stop the typing and then stop the intro camera animation. The panel tweens away when that
 * animation reports completion. The same panel is reused for the closing line and for tutorial
 * text, both of which turn tap handling off, and every lookup reads LevelsMissionManager.instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DialogueScreen : MonoBehaviour {


    public static DialogueScreen instance;

    public UITypewriterEffect typeWriterDialogue;
    public UITweenPosition panelTweenScript;

    int tapCount;

	/// <summary>
	/// Set once end or tutorial dialogue starts; from then on Update ignores taps.
	/// </summary>
	bool isLevelEndDialogue;

	public GameObject characterJohn;
	public GameObject characterLana;
	public GameObject characterBoss;
    public GameObject characterMystery;

    Rect topRightRect;

	public GameObject skipText;

	// Use this for initialization
	void Awake () {

        instance = this;

		// All portraits start hidden, so only the one the Enable methods turn on is shown.
		characterJohn.SetActive(false);
		characterLana.SetActive(false);
		characterBoss.SetActive(false);
        characterMystery.SetActive(false);
    }
	
	// Use this for initialization
	void Start () {

        EnableCharacterStart();

        // Stage 1 reads the second-stage table; any other stage uses the first table. Both are
        // indexed by mission number.
        string dialogue = GameVariables.levelStartDialogue[LevelsMissionManager.instance.currentMission];

		if (LevelsMissionManager.instance.currentStage == 1)
		{
			dialogue = GameVariables.levelTwoStartDialogue[LevelsMissionManager.instance.currentMission];
		}
		typeWriterDialogue.sentence = dialogue;

        topRightRect = new Rect(Screen.width * 0.75f, Screen.height * 0.5f, Screen.width * 0.25f, Screen.height * 0.5f);
	}
	
	void Update () {

		if (isLevelEndDialogue) {
			return;
		}

        if ((Input.GetMouseButtonDown(0)) || (Input.GetKeyDown(KeyCode.Space)))
        {
            // Taps while paused are not counted, so they cannot skip anything behind the pause
            // screen.
            if (Game.gameState == GameState.Paused)
                return;

            tapCount++;

			// The first tap stops the typewriter and the second stops the camera animation.
			// tapCount keeps rising, but later taps do nothing.
			if (tapCount == 1) {
				typeWriterDialogue.StopTypeWriter();
			} else if (tapCount == 2) {
				GameplayCameraAnimation.instance.StopCameraAnimation();
			}
        }

    }

	void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so a disabled or destroyed panel is not
		// called by the static event.
		GameplayCameraAnimation.OnLevelStartAnimationComplete += DeactivatePanel;	
	}

	void OnDisable()
	{
		GameplayCameraAnimation.OnLevelStartAnimationComplete -= DeactivatePanel;	
	}

	void DeactivatePanel()
	{
		panelTweenScript.enabled = true;

	}

	internal void StartLevelEndDialogue()
	{
		EnableCharacterEnd();

		isLevelEndDialogue = true;
		string dialogue = GameVariables.levelEndDialogue[LevelsMissionManager.instance.currentMission];

		if (LevelsMissionManager.instance.currentStage == 1)
		{
			dialogue = GameVariables.levelTwoEndDialogue[LevelsMissionManager.instance.currentMission];
		}
		typeWriterDialogue.sentence = dialogue;
		typeWriterDialogue.StartTypeWriter();
	}

	internal void StartTutorialDialogue(string dialogue)
	{
		gameObject.SetActive(true);
		// Plays the panel tween backwards, so a panel moved away by DeactivatePanel comes back
		// into view.
		panelTweenScript.PlayReverse();

		isLevelEndDialogue = true;
		typeWriterDialogue.DisplayText(dialogue);
	}

    void OnDestroy()
    {
        instance = null;
    }

	void EnableCharacterStart()
	{
		// Stage 0: missions below 11 show characterLana, 11 characterBoss, 12–13 characterJohn,
		// and 14 or above characterMystery. Stage 1: mission 2 characterBoss, 9 characterLana, 14
		// characterMystery, others characterJohn. Any other stage shows no portrait.
		if (LevelsMissionManager.instance.currentStage == 0)
		{
			if (LevelsMissionManager.instance.currentMission < 11)
			{
				characterLana.SetActive(true);
			}
			else if (LevelsMissionManager.instance.currentMission == 11)
			{
				characterBoss.SetActive(true);
			}
			else if (LevelsMissionManager.instance.currentMission < 14)
			{
				characterJohn.SetActive(true);
			}
			else
			{
				characterMystery.SetActive(true);
			}
		}
		else if (LevelsMissionManager.instance.currentStage == 1)
		{
			if (LevelsMissionManager.instance.currentMission == 2)
			{
				characterBoss.SetActive(true);
			} else if(LevelsMissionManager.instance.currentMission == 9)
			{
				characterLana.SetActive(true);
			}
            else if (LevelsMissionManager.instance.currentMission == 14)
            {
                characterMystery.SetActive(true);
            }
            else
			{
				characterJohn.SetActive(true);
			}
		}
	}

	void EnableCharacterEnd()
	{
		// The start portrait is still active, so all portraits are hidden before the closing
		// speaker is chosen.
		characterJohn.SetActive(false);
		characterLana.SetActive(false);
		characterBoss.SetActive(false);
        characterMystery.SetActive(false);

        // Stage 0: mission 11 characterBoss, 12 characterJohn, 14 characterMystery, others
        // characterLana. Stage 1: mission 10 characterLana, 14 characterMystery, others
        // characterJohn.
        if (LevelsMissionManager.instance.currentStage == 0)
		{
			if (LevelsMissionManager.instance.currentMission == 11)
			{
				characterBoss.SetActive(true);
			}
			else if (LevelsMissionManager.instance.currentMission == 12)
			{
				characterJohn.SetActive(true);
			}
            else if (LevelsMissionManager.instance.currentMission == 14)
            {
                characterMystery.SetActive(true);
            }
            else
			{
				characterLana.SetActive(true);
			}
		}
        else if (LevelsMissionManager.instance.currentStage == 1)
		{
			if (LevelsMissionManager.instance.currentMission == 10)
			{
				characterLana.SetActive(true);
			} else if(LevelsMissionManager.instance.currentMission == 14)
            {
                characterMystery.SetActive(true);
            }
            else
			{
				characterJohn.SetActive(true);
			}
		}
	}
}
