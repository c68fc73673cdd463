using UnityEngine;
using UnityEngine.Events;

//Script to move/tween UI elements from its current position to a new position over a time
//Also have functions to play the tween forward or backward, with or without a delay
//Actions can be invoked after a tween finish, also known as "action at the end of timeline" in Unity Animation

public class UITweenPosition : MonoBehaviour 
{

	protected RectTransform myTransform;
	protected Vector3 startVector;
	protected Vector3 deltaVector;
	protected float stepCount = 0;

	public Vector3 fromPosition;
	public Vector3 toPosition;
	public AnimationCurve curve;

	protected bool isForward;
	protected bool isReversed;

	private bool startRecordTime = false;

	public float startDelay = 1f;
	public float duration = 1f;
	public bool playOnStart = true;

	public UnityEvent onFinished;
	public UnityEvent onReverseFinish;

	float startTime;

	void Awake()
	{
		myTransform = transform.GetComponent<RectTransform>();
		// A zero fromPosition means "use the current position", so a real origin cannot be a tween
		// start.
		if (fromPosition == Vector3.zero)
		{
			fromPosition = myTransform.anchoredPosition;
		}
		else
		{
			myTransform.anchoredPosition = fromPosition;
		}

	}

	void Start()
	{
		if (playOnStart == true)
		{
			PlayForwardDelayed();
		}
	}



	/// <summary>
	/// Runs in FixedUpdate with fixedDeltaTime, while the delay uses real time and ignores
	/// Time.timeScale.
	/// </summary>
	void FixedUpdate()
	{
		//press forward after x seconds
		if ((startRecordTime == true) && (isForward == false))
		{
			float currentTime = Time.realtimeSinceStartup - startTime;
			if (currentTime > startDelay)
			{
				isForward = true;
			}
		}

		if (!isForward)
			return;
		
		Vector3 targetPosition = myTransform.anchoredPosition;
		// With curve values from 0 to 1, 0 gives startVector and 1 gives the end; a curve over 1
		// overshoots.
		targetPosition = startVector + deltaVector * curve.Evaluate(stepCount);
		myTransform.anchoredPosition = targetPosition;

		float deltaTime = Time.fixedDeltaTime;

		// A duration of 0 divides to infinity, which Clamp01 turns into an instant finish.
		stepCount += deltaTime * (1/duration);
		stepCount = Mathf.Clamp01(stepCount);
		if (stepCount >= 1)
		{
			isForward = false;
			startRecordTime = false;

			// Reverse and forward completions fire separate events.
			if ((isReversed == true) && (onReverseFinish != null))
			{
				onReverseFinish.Invoke();
			}

			if ((onFinished != null) && (isReversed == false))
			{
				//invoke all functions and methods added to callback lists
				onFinished.Invoke();
			}
				

		}




	}



	public void PlayForward()
	{
		myTransform = transform.GetComponent<RectTransform>();
		if (fromPosition == Vector3.zero)
		{
			fromPosition = myTransform.anchoredPosition;
		}
		else
		{
			myTransform.anchoredPosition = fromPosition;
		}
		startVector = fromPosition;
		isForward = true;
		isReversed = false;
		stepCount = 0;
		deltaVector = toPosition - startVector;

	}

	public void PlayReverse()
	{
		// Starts from wherever the tween was set, not from the current on-screen position.
		isForward = true;
		startVector = toPosition;
		deltaVector = fromPosition - startVector;
		stepCount = 0;
		isReversed = true;
	}



	public void PlayForwardDelayed()
	{
		myTransform = transform.GetComponent<RectTransform>();
		if (fromPosition == Vector3.zero)
		{
			fromPosition = myTransform.anchoredPosition;
		}
		else
		{
			myTransform.anchoredPosition = fromPosition;
		}
		startVector = fromPosition;
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;   
		stepCount = 0;
		deltaVector = toPosition - startVector;

	}

	public void PlayReverseDelayed()
	{
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;   
		startVector = toPosition;
		deltaVector = fromPosition - startVector;
		stepCount = 0;
		isReversed = true;
	}


	internal void SetTransform()
	{
		myTransform.anchoredPosition = fromPosition;
		this.enabled = true;
	}

}
