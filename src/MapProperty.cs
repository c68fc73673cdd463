using UnityEngine;

public class MapProperty : MonoBehaviour {
	public string[] missions;
	// Use this for initialization
	void Awake () {
		// Adds the current mission's scene while keeping this one; an out-of-range index throws.
		Application.LoadLevelAdditive (missions [LevelsMissionManager.instance.currentMission]);
	}
	void Start () {
	
	}
}
