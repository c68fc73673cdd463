/*
 * Places the car at the level's start transform when a LevelProperty exists, and otherwise leaves
 * it where the scene put it.
 */
using UnityEngine;

public class HeroCarSpawn : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		if(LevelProperty.instance)
		{
            transform.position = LevelProperty.instance.carStartPosition.position;
            transform.rotation = LevelProperty.instance.carStartPosition.rotation;
		}
	}
}
