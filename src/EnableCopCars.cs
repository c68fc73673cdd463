using UnityEngine;

public class EnableCopCars : MonoBehaviour {
	public PoliceCarController[] policeCars;              //array to store the police car
	
	/// <summary>
	/// Cops stay idle until their checkpoint is reached.
	/// </summary>
	void Start () {
		for(int i = 0; i < policeCars.Length; i++)           //set play on start of each cop variable false
		{
			policeCars[i].playOnStart = false;
		}
	}
	
	public void StartChase(){                         //call in checkpoint trigger
		for(int i = 0; i < policeCars.Length; i++)    //set playonstart of each object true
		{
			policeCars[i].playOnStart = true;
		}
		// Blip activation is skipped in scenes without a ChaseLevelManager.
		if(ChaseLevelManager.instance != null)
		ChaseLevelManager.instance.activateNextBlips(policeCars);     //again a level manager to manage the blips
	}
}
