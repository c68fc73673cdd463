/*
 * Fades a CanvasGroup out once, when the level start camera animation completes. It starts
 * invisible, StartFading sets it fully visible, and Update lerps alpha toward zero until it drops
 * below 0.1, then deactivates the object. It listens to
 * GameplayCameraAnimation.OnLevelStartAnimationComplete only while enabled, so deactivating it
 * also detaches the handler.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class SideButtonsFaderScript : MonoBehaviour
{
	internal CanvasGroup cg;
	protected bool canFade;

	public float fadeSpeed = 0.5f;

    void Awake()
    {
		cg = gameObject.GetComponent<CanvasGroup> ();
		canFade = false;
		cg.alpha = 0;
    }

    void Update()
    {
		if (canFade) {
			
			// Each frame keeps 1 - fadeSpeed * deltaTime of the alpha: at 0.5 and 60 fps that is
			// about 0.992, reaching 0.1 after roughly 275 frames, about 4.6 s.
			cg.alpha = Mathf.Lerp (cg.alpha, 0, fadeSpeed * Time.deltaTime);
			
			if (cg.alpha < 0.1f) {
				cg.alpha = 0;
				canFade = false;
				gameObject.SetActive(false);
			}
		}
    }

	void OnDestroy () {

	}

    // To be called by the aaction event which need to be faded :P
    public void StartFading()
    {
		// On stage 0 mission 0 nothing happens, so the group stays at alpha 0.
		if (LevelsMissionManager.instance.currentStage == 0 && LevelsMissionManager.instance.currentMission == 0)
			return;
		
		cg.alpha = 1;
		canFade = true;
    }

	void OnEnable()
	{
		GameplayCameraAnimation.OnLevelStartAnimationComplete += StartFading;
	}

	void OnDisable()
	{
		GameplayCameraAnimation.OnLevelStartAnimationComplete -= StartFading;
	}
}
