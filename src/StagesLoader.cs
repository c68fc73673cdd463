using UnityEngine;
using UnityEngine.SceneManagement;

public class StagesLoader : MonoBehaviour 
{
		
	void Awake()
	{
		// LevelsMissionManager.instance must exist before this Awake runs.
		if(!LevelsMissionManager.instance.DEV_DEBUG_TEST)
			LevelsMissionManager.instance.currentStage = Game.selectedStage;
            
        LevelsMissionManager.instance.stages[0] = "Map_1WIndows";      // We have to change the scene. It is not getting modified in Unity Editor
		//Query the current stage and then load it additively so that the lighting can be applied to app
		string stage = LevelsMissionManager.instance.stages[LevelsMissionManager.instance.currentStage];		
        // Additive loading keeps this scene's objects alongside the map; currentStage indexes
        // stages directly.
        Application.LoadLevelAdditive(stage);
	}
	
	// Use this for initialization
	void Start () 
	{
				
	}
}
