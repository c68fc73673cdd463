using UnityEngine;

public class CarSettingsScript : MonoBehaviour 
{
	
	// Attaches relevant prefabs at load instead of keeping it in the scene
	void Awake ()
	 {
        // Loads the selected car's prefab from Resources/Car_prefabs by its sequence name.
        string path = "Car_prefabs/" + GameVariables.carSequence[Game.currentCarIndex];
        
        GameObject prefab = Resources.Load(path) as GameObject;
        Instantiate(prefab);
        Resources.UnloadUnusedAssets();
	}
	
	void Start () 
	{
		Resources.UnloadUnusedAssets();
	}
}
