/*
 * Handles the rate prompt. "Now" plays the click sound, opens the store page and records the game
 * as rated; "never" only records it; "later" does nothing. While the prompt is enabled, the UI
 * focus moves to nowButton and goes back to the earlier selection afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RateGameHotfoot : MonoBehaviour {

	public GameObject nowButton;
	public GameObject lastObjectselected;

	public void RateNow ()
	{
		AudioManager.instance.buttonClickSound.Play();
		string url = "https://play.google.com/store/apps/details?id=com.velrinor.hotfoot2";
		Application.OpenURL(url);
		Game.SaveRatedGame(1);
	}
	public static void RateNowStatic ()
	{
		AudioManager.instance.buttonClickSound.Play();
		string url = "https://play.google.com/store/apps/details?id=com.velrinor.hotfoot2";
		Application.OpenURL(url);
		Game.SaveRatedGame(1);
	}
	public static void RateLater()
	{
	}


	public void RateNever()
	{
		Game.SaveRatedGame(1);
	}






	void OnEnable () {
		// The earlier selection is saved first, so OnDisable can give focus back to it.
		lastObjectselected = EventSystem.current.currentSelectedGameObject;
		if(nowButton)
		{
			EventSystem.current.SetSelectedGameObject(nowButton);
		}

	}

	void OnDisable () {
		if(lastObjectselected)
		{
			EventSystem.current.SetSelectedGameObject(lastObjectselected);
		}

	}

}
