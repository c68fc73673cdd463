using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector holder for a click event and a house type, which defaults to -1.
/// </summary>
public class MouseBtnClick : MonoBehaviour {

	public Button.ButtonClickedEvent clickEvent;
	public int houseType = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void  OnMouseUp ()
	{
	}
}
