using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the list of texts to outline; no logic acts on it here.
/// </summary>
public class enableOutlineForText : MonoBehaviour 
{
    public Text[] textsForOutline;

	// Use this for initialization
	void Start () 
	{
	    
	}
	
	// Update is called once per frame
	void Update () 
	{
	   
	}
}
