using UnityEngine;

/// <summary>
/// Steps a tutorial mission once play starts. Level 1 shows the steering buttons and then the
/// minimap, level 2 the cash and level 3 the timer, which only starts after it. Each step stops
/// time until a tap. GameManager.tutorialState holds the step: 0 waiting for play, 1 steering, 2 HUD
/// help, 3 done.
/// </summary>
public class GameTutorial : MonoBehaviour
{
	[Range(1, 3)]
	public int TUTORIAL_LEVEL = 1;
	public float stepDelay = 1f;

	static readonly string[] helpMessages = {
		"Follow the minimap to your destination.",
		"Drive close past other cars to earn cash.",
		"Reach the destination before the time runs out."
	};

	void Update()
	{
		GameManager manager = GameManager.instance;
		if (manager == null || manager.tutorialState < 0)
			return;

		if (manager.tutorialState == 0 && Game.gameState == GameState.Running)
		{
			manager.tutorialState = TUTORIAL_LEVEL == 1 ? 1 : 2;
			Invoke("ShowStep", stepDelay);
		}
		else if (LevelProperty.instance.isTutorialStepTriggered && Game.gameState == GameState.Running
			&& (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)))
		{
			EndStep();
		}
	}

	void ShowStep()
	{
		if (Game.gameState != GameState.Running)
			return;

		// The resume countdown is skipped while this is set, so a pause keeps time stopped.
		LevelProperty.instance.isTutorialStepTriggered = true;
		Time.timeScale = 0;

		TutorialScreen screen = ScreenHandlerGameplay.instance.tutorialScreen;
		ScreenHandlerGameplay.instance.EnableTutorialScreen();
		if (GameManager.instance.tutorialState == 1)
		{
			screen.UpdateMessage("Tap left or right to steer.", true, true);
			screen.UseArrows(true, true);
		}
		else
		{
			screen.UpdateMessage(string.Empty);
			screen.UseArrows(false, false);
			Helper.SetActive(true);
			DialogueScreen.instance.StartTutorialDialogue(helpMessages[TUTORIAL_LEVEL - 1]);
		}
	}

	void EndStep()
	{
		LevelProperty.instance.isTutorialStepTriggered = false;
		Time.timeScale = Game.timeScaleInGame;

		TutorialScreen screen = ScreenHandlerGameplay.instance.tutorialScreen;
		if (GameManager.instance.tutorialState == 1)
		{
			screen.UseArrows(false, false);
			screen.DeactivateCustomObjects();
			GameManager.instance.tutorialState = 2;
			Invoke("ShowStep", stepDelay);
			return;
		}

		Helper.SetActive(false);
		ScreenHandlerGameplay.instance.dialogScreen.SetActive(false);
		screen.DeactivateObject();
		HudScreen.instance.arrowRect.gameObject.SetActive(true);
		if (TUTORIAL_LEVEL == 3)
			GameTimer.instance.StartTimer();
		GameManager.instance.tutorialState = 3;
	}

	GameObject Helper
	{
		get
		{
			if (TUTORIAL_LEVEL == 1)
				return HudScreen.instance.minimapHelp;
			return TUTORIAL_LEVEL == 2 ? HudScreen.instance.cashHelp : HudScreen.instance.timerHelp;
		}
	}
}
