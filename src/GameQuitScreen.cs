/*
 * Quit confirmation panel. Enabling it selects selectButton; back hides it and restores the event
 * system's first selected object; quit exits the application.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameQuitScreen : MonoBehaviour {

    public GameObject selectButton;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BtnQuitGame()
    {
        Application.Quit();
    }

    public void OnBackbuttonPressed()
    {
        gameObject.SetActive(false);
        EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
    }

    void OnEnable()
    {
        EventSystem.current.SetSelectedGameObject(selectButton);
    }


}
