/*
 * Drives one area's page in the mission-select menu, where the object's name is a number and
 * becomes the area index. Awake sets the area title. Start works out a scroll target from the
 * current unlocked mission. On the area matching the current unlocked map, Update then eases the
 * mission list toward that target. The three button handlers write Game.selectedMission and
 * Game.selectedStage, then load the Gameplay scene behind the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AreaSelectionScreen : MonoBehaviour 
{
	public Text areaText;

	public ScrollRect scrollView;

	private int cityID;
	private Vector3 targetPos;
	private bool startScrolling;

	void Awake ()
	{
		// The name is 1-based, so an object named "1" gives index 0 into GameVariables.worldName;
		// a non-numeric name makes int.Parse throw.
		cityID = int.Parse(gameObject.name)-1;
		if (areaText) {
			areaText.text = GameVariables.worldName [cityID];
		}
	}

	void Start ()
	{
		int currentMission = Game.currentUnlockedMission;

		// The mission is capped at 9, so the list never shifts more than 900 units.
		if (currentMission >=9) {
			currentMission = 9;
		}

		targetPos = scrollView.content.anchoredPosition;
		// Each unlocked mission moves the content 100 units left; for mission 4 the target x is
		// the current x minus 400.
		targetPos.x = targetPos.x - (currentMission* 100f);

		if (cityID == Game.currentUnlockedMap) {
			startScrolling = true;
		}
	}

	void Update ()
	{
		if (startScrolling ) 
		{
			// Lerp with a factor of deltaTime*5 covers a share of the remaining gap each frame,
			// which gives an ease-out.
			scrollView.content.anchoredPosition = Vector3.Lerp (scrollView.content.anchoredPosition, targetPos, Time.deltaTime*5f);
			// Because the lerp only approaches the target, the check allows 5 units of slack: with
			// a target of -400 and x at -396, -401 <= -400 stops the scroll.
			if ((int)(scrollView.content.anchoredPosition.x - 5f)<= (int)targetPos.x) {
				startScrolling = false;
			}
		}
	}
	
	public void BtnSelectMission (GameObject mGO)
	{
		// Mission and area indices both come from 1-based object names.
		int mGO_Value = int.Parse (mGO.name) - 1;
		int thisGO_Value = int.Parse (gameObject.name) - 1;
		
		// Any mission in an earlier area is playable, and in the current area only missions up to
		// Game.currentUnlockedMission are; with map 1 and mission 3, area 1 allows indices 0 to 3.
		if (	thisGO_Value < Game.currentUnlockedMap 
		    || (	thisGO_Value == Game.currentUnlockedMap 
		        && mGO_Value <= Game.currentUnlockedMission	) 
		    )
		{									
			Game.selectedMission = mGO_Value;
			Game.selectedStage = thisGO_Value;
			
			ScreenHandlerMainMenu.instance.EnableLoadingScreen ();
			Application.LoadLevel ("Gameplay");
			Resources.UnloadUnusedAssets ();
			
			Game.currentScreen = GameScreens.Menu;
			if (AudioManager.instance != null)
				AudioManager.instance.StopMainMenuSTK ();
		}

		// The click sound plays even when the mission is locked and nothing loads.
		if (AudioManager.instance != null) {
			AudioManager.instance.buttonClickSound.Play ();
		}
		
	}
	
	public void BtnStartPoliceChaseLevel ()
	{		
		// A value of 0 leaves the button inert; otherwise the mode is marked with state 2 before
		// loading.
		if (Game.missionChaseUnlocked == 0) {
			return;

		}
		int thisGO_Value = int.Parse (gameObject.name);
		
		Game.UnlockPoliceChaseMission (2);		
		// Both special modes use mission index 14, the same slot LevelButtonsScript unlocks for
		// every reachable area.
		Game.selectedMission = 14;
		Game.selectedStage = thisGO_Value - 1;
		
		ScreenHandlerMainMenu.instance.EnableLoadingScreen ();
		Application.LoadLevel ("Gameplay");
		Game.currentScreen = GameScreens.Menu;
		Resources.UnloadUnusedAssets ();
		
		if (AudioManager.instance != null) {
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopMainMenuSTK ();
		}
		
	}
	
	public void BtnStartPursuitLevel ()
	{
		// Mirrors BtnStartPoliceChaseLevel, but checks and updates the pursuit unlock state.
		if (Game.missionPursuitUnlocked == 0) {
			return;			
		}
		
		int thisGO_Value = int.Parse (gameObject.name);
		
		Game.UnlockPursuitMission (2);
		Game.selectedMission = 14;
		Game.selectedStage = thisGO_Value - 1;
			
		ScreenHandlerMainMenu.instance.EnableLoadingScreen ();
		Application.LoadLevel ("Gameplay");

		Game.currentScreen = GameScreens.Menu;
		Resources.UnloadUnusedAssets ();
		
		if (AudioManager.instance != null) {
			AudioManager.instance.buttonClickSound.Play ();
			AudioManager.instance.StopMainMenuSTK ();
		}
		
	}	
	

}
