using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsMissionManager : MonoBehaviour 
{
	
	public static LevelsMissionManager instance;
	
	[Header ("Area")]    
	public string[] stages;	
	public int currentStage;            // 1-2-3 This is the index for the Map from the Mission
    
    [Header("Mission")]    
    public int currentMission;          // 0-1-2-3-4 This is the index for the Mission from the stage
	public bool DEV_DEBUG_TEST;
		
	void Awake()
	{
		// The first instance survives scene loads; later copies destroy themselves.
		if(instance == null)
		{
			DontDestroyOnLoad(transform.gameObject);
			instance = this;
			// With DEV_DEBUG_TEST set, the inspector values are kept.
			if(!DEV_DEBUG_TEST)
			{
				currentMission = Game.selectedMission;
				currentStage = Game.selectedStage;
			}
		}
		else
		{
			Destroy(this.gameObject);
		}
	}	
	
	// Use this for initialization
	void Start () 
	{	
	 		
	}
	
	// For loading on restart
	void OnLevelWasLoaded()
	{
		// Every scene load takes the selection from Game, debug flag or not.
		currentMission = Game.selectedMission;
        currentStage = Game.selectedStage;
	}
		
	void OnDestroy()
	{
	}	
}
