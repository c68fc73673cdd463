/*
 * Holds inspector references to the main-menu object group and a car placement transform; its
 * methods have no effect.
 */
using UnityEngine;

public class StuffHolder : MonoBehaviour {

	public GameObject mainMenuObjects;
	public Transform carPosition;

	void Awake ()
	{
	}
	// Use this for initialization
	void Start () {
	}

	
	void OnDestroy ()
	{
	}

	internal void EnableEnvironment()
	{
	}

	internal void EnableCarAndEnvironment()
	{
	}

	internal void DisableEnvironment()
	{
	}
}
