using UnityEngine;

/// <summary>
/// Shows a row of filled stars for a level result.
/// </summary>
public class LevelUIStarController : MonoBehaviour 
{
	public GameObject[] filledStars;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	internal void DisableStars ()
	{
		gameObject.SetActive(false);
	}

	internal void EnableStars (int count)
	{
		
		// count must not exceed filledStars.Length or indexing throws; stars already lit from an
		// earlier call stay lit.
		for(int i=0; i<count;i++)
		{
			filledStars[i].SetActive(true);
		}
		gameObject.SetActive(true);
	}
}
