/*
 * Drives a three-stop stage picker: currentMission (0 to 2) maps to a horizontal offset of -850
 * per step, held in target, which areaBoardHolder eases toward each frame. Awake seeds the index
 * from Game.selectedStage and snaps the board there; RightBtn and LeftBtn step the index, shift
 * target and hide the arrow at either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
	public static LevelSelectionScript instance;
	public int currentMission = 0;
	public Button rightBtn;
	public Button leftBtn;
	public Button playbutton;
	public Transform areaBoardHolder;
	/// <summary>
	/// Goal offset for the board; MoveHouse adds to it, so stage 1 starts at -850 and one RightBtn
	/// later reaches -1700.
	/// </summary>
	Vector3 target = new Vector3 (0, 0, 0);

    [Header("Color Schemes")]
    public Color lockedLevelColor;
    public Color currentLevelColor;
    public Color unlockedLevelColor;

    void Awake() 
	{
		instance = this;
		currentMission = Game.selectedStage;

		// Any stage other than 0 or 1 lands on the last stop, -1700, with the right arrow hidden.
		if (currentMission == 0)
		{
			leftBtn.gameObject.SetActive (false);
		} 
		else if (currentMission == 1) 
		{
			MoveHouse (-850);
		} 
		else 
		{
			MoveHouse (-1700);
			rightBtn.gameObject.SetActive (false);
		}

		// Snapping here makes the screen open on the chosen stage instead of sliding there.
		areaBoardHolder.localPosition = target;
		ScreenHandlerMainMenu.instance.mainMenuScreen.SetActive (false);
	}

	void Update()
	{
		if (areaBoardHolder != null)
			areaBoardHolder.localPosition = Vector3.Lerp (areaBoardHolder.localPosition, target, Time.deltaTime * 10);
	}

	public void BtnSettingScreen()
	{

	}

	public void BtnGarageScreen()
	{
		ScreenHandlerMainMenu.instance.EnableGarageScreen ();
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void BtnLeaderboardScreen()
	{
		Debug.Log ("leader board");
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void BtnPlayGame()
	{
		ScreenHandlerMainMenu.instance.EnableLoadingScreen ();
		Application.LoadLevel ("Gameplay");
		AudioManager.instance.buttonClickSound.Play ();
		Resources.UnloadUnusedAssets ();
	}

	public void OnBackButtonPressed()
	{
		if (Game.lastScreen == GameScreens.Menu)
		{
			ScreenHandlerMainMenu.instance.EnableMainMenuScreen();
			Game.lastScreen = GameScreens.StageSelect;
		}
		else if (Game.lastScreen == GameScreens.Garage)
		{
			BtnGarageScreen();
			Game.lastScreen = GameScreens.Menu;
		}
		
		this.gameObject.SetActive (false);
		AudioManager.instance.buttonClickSound.Play ();
	}

	public void OnEnable() 
	{
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(playbutton.gameObject);
	}

	public void RightBtn()
	{
		
		if (currentMission < 2) 
		{
			currentMission++;
			leftBtn.gameObject.SetActive (true);
			MoveHouse (-850);

			if (currentMission == 2) 
				rightBtn.gameObject.SetActive (false);
			
			
			AudioManager.instance.buttonClickSound.Play ();
		}

	}

	public void LeftBtn()
	{
		if (currentMission > 0) 
		{
			currentMission--;
			rightBtn.gameObject.SetActive (true);
			MoveHouse (850);

			if (currentMission == 0)
				leftBtn.gameObject.SetActive (false);


			AudioManager.instance.buttonClickSound.Play ();
		}
	}

	void MoveHouse(float mOffSet)
	{

		target.x += mOffSet;
	}

	void OnDestroy()
	{

		instance = null;
	}

}
