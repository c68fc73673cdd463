using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component with no behavior attached to store buttons.
/// </summary>
public class StoreButtonProperty : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
