using UnityEngine;

//for UI element that need to be attached to the canvas and have fader removed
[RequireComponent(typeof(CanvasGroup))]
public class UIFaderScript : MonoBehaviour
{


	internal CanvasGroup cg;

	bool canMove = false;
	float startTime = 0;
	float fadeSpeed = 1.5f;
	float delay = 1f;
	internal int faderState = -1;       // -1 = disable, 0 = active, 1 = fadeout

	/// <summary>
	/// Starts hidden; the object must be activated before StartFading so its Update runs.
	/// </summary>
	void Awake()
	{
		cg = gameObject.GetComponent<CanvasGroup>();
		canMove = false;
		gameObject.SetActive(false);
		faderState = -1;
	}


	// Update is called once per frame
	void Update()
	{
		if (faderState == 1)
		{
			//fade
			cg.alpha = Mathf.Lerp(cg.alpha, 0, fadeSpeed * Time.deltaTime);
			if (cg.alpha <= 0.005f)
			{
				cg.alpha = 0;
				gameObject.SetActive(false);
			}
		}

		// Holds full alpha for delay seconds after StartFading, then switches to fade-out.
		if ((faderState == 0) && ((Time.time - startTime) > delay))
		{
			faderState = 1;
		}
	}

	void OnDisable()
	{
		// Resets to opaque so the next activation starts fully visible.
		cg.alpha = 1; 
		canMove = false;
		faderState = -1;
	}

	public void StartFading()
	{
		canMove = true;
		startTime = Time.time;
		faderState = 0;
	}


}
