/*
 * Moves the camera between three preset viewpoints and fires the static CamAnimationFinished event
 * when it arrives. SetState stores the starting position and time and sets camAnimState. Every
 * frame, LateUpdate picks the target for that state. In states 0 and 1 it swings the camera along
 * an arc timed over one second; in state 2 it moves in a straight line at moveSpeed. In every case
 * it turns the camera to face targetObject.
 */
using UnityEngine;

public class CameraAnimate : MonoBehaviour {

	public delegate void OnCameraAnimationFinish(int animID);
	public static event OnCameraAnimationFinish CamAnimationFinished;

	public float rotSpeed = 2f;
	public float moveSpeed = 30f;

	public static CameraAnimate instance;
	Vector3 targetPos;
	Quaternion targetRot;
	public int camAnimState;		//0 for start, 1 for level select, 2 for garage

	float targetAlpha;
	public  Transform targetObject;
	public Transform levelTarget;
	public Transform garageTarget;
	public Transform startTarget;
	bool animationStarted;
	float startTime;
	Vector3 center;
	Vector3 initPos;

	void Awake()
	{
		instance = this;
	}
	void Start () {
	}

	/// <summary>
	/// Turns this component back on so LateUpdate drives the camera again, and turns off the
	/// GaragePodiumRotator on the same GameObject; if that component is absent, GetComponent
	/// returns null and the next access throws.
	/// </summary>
	internal void ResetCamera()
	{
		enabled = true;
		gameObject.GetComponent<GaragePodiumRotator>().enabled = false;
	}

	private void AdjustAspectRatio()
	{
		float aspectRatio = Camera.main.aspect;
		// Chooses a field of view by aspect band; for example 16:9 (about 1.78) gives 35, 16:10
		// (1.6) gives 39, 4:3 (about 1.33) gives 46, and anything narrower gives 41.
		if (aspectRatio > 1.7f)
		{
			Camera.main.fieldOfView = 35f;
		} 
		else if (aspectRatio >= 1.6f)
		{
			Camera.main.fieldOfView = 39f;
		}
		else if (aspectRatio >= 1.3f)
		{
			Camera.main.fieldOfView = 46f;
		}
		else
		{
			Camera.main.fieldOfView = 41f;
		}
	}


	void LateUpdate () {
		if (camAnimState == 0)
		{
			targetPos = startTarget.transform.position;
		}
		else if (camAnimState == 1)
		{
			targetPos = levelTarget.position;
		}
		else if (camAnimState == 2)
		{
			targetPos = garageTarget.position;
		}

		// Slerp turns offsets about center. Moving the midpoint by (-1,-1,-1) stops the two
		// offsets from being exact opposites, so the path bows into an arc.
		center = (initPos + targetPos)*0.5f;
		center -= Vector3.one;
		Vector3 startOffset = initPos - center;
		Vector3 targetOffset = targetPos - center;
		// Vector3.Slerp clamps t to 0..1, so once a second has passed the camera stays on the
		// target.
		float fracComplete = (Time.time - startTime) / 1f; 
		if (camAnimState != 2) 
		{
			transform.position = Vector3.Slerp (startOffset, targetOffset, fracComplete);
			transform.position += center;
		}
		else
		{
			transform.position = Vector3.MoveTowards (transform.position,targetPos, Time.deltaTime*moveSpeed);
		}
		transform.LookAt (targetObject);

		// Finish is judged within 0.1 of the target. Clearing animationStarted limits the event to
		// once per SetState.
		if (Vector3.Distance (transform.position, targetPos) <= 0.1f && animationStarted)
		{
			if (CamAnimationFinished != null) {
				CamAnimationFinished (camAnimState);
			}
			animationStarted = false;
		}
	}


	internal void SetState(int mState) { 
		camAnimState = mState;
		animationStarted = true;
		initPos = transform.position;
		startTime = Time.time;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
