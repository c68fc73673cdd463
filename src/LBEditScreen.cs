/*
 * Provides a panel for editing the leaderboard name and email, which passes both fields to
 * VelrinorBoard on login, hides itself on cancel and gives the name field focus whenever it
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LBEditScreen : MonoBehaviour {

	public InputField nameInput;
	public InputField emailInput;

	// Use this for initialization
	void Start () {
	
	}
	
	public void ButtonLogin()
	{
		// The panel stays open after submitting; only ButtonCancel hides it.
		VelrinorBoard.instance.updateNameEmailId(nameInput.text,emailInput.text);
	}

	public void ButtonCancel()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		EventSystem.current.SetSelectedGameObject(nameInput.gameObject);
	}
}
