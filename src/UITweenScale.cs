using UnityEngine;
using UnityEngine.Events;

//Script to scale/tween UI elements from a start scale to a new scale over a time
//Also have functions to play the tween forward or backward, with or without a delay
//Actions can be invoked after a tween finish, also known as "action at the end of timeline" in Unity Animation

public class UITweenScale : MonoBehaviour
{

	protected RectTransform myTransform;
	protected Vector3 startVector;
	protected Vector3 deltaVector;
	protected float stepCount = 0;

	public Vector3 fromScale;
	public Vector3 toScale;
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
		// Unset fromScale is (0,0,0), which hides the element until a tween runs.
		myTransform.localScale = fromScale;
	}

	void Start()
	{
		if (playOnStart == true)
		{
			// Starts immediately, unlike UITweenPosition, which waits startDelay first.
			PlayForward();
		}
	}



	/// <summary>
	/// Same timing as UITweenPosition: the delay uses real time, steps use fixedDeltaTime.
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

		Vector3 targetScale = myTransform.localScale;
		targetScale = startVector + deltaVector * curve.Evaluate(stepCount);
		myTransform.localScale = targetScale;

		float deltaTime = Time.fixedDeltaTime;

		// The step count is the fraction of duration elapsed; with a 0.02 fixed step and duration
		// 1, it takes 50 steps.
		stepCount += deltaTime * (1/duration);
		stepCount = Mathf.Clamp01(stepCount);
		if (stepCount >= 1)
		{
			isForward = false;
			startRecordTime = false;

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



	internal void PlayForward()
	{
		myTransform = transform.GetComponent<RectTransform>();
		myTransform.localScale = fromScale;
		startVector = fromScale;
		isForward = true;
		isReversed = false;
		stepCount = 0;
		deltaVector = toScale - startVector;

	}

	internal void PlayReverse()
	{
		isForward = true;
		startVector = toScale;
		deltaVector = fromScale - startVector;
		stepCount = 0;
		isReversed = true;
	}

	public void PlayForwardDelayed()
	{
		myTransform = transform.GetComponent<RectTransform>();
		myTransform.localScale = fromScale;
		startVector = fromScale;
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;   
		stepCount = 0;
		deltaVector = toScale - startVector;

	}

	public void PlayReverseDelayed()
	{
		// isReversed is set false then true; only the final true matters.
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;   
		startVector = toScale;
		deltaVector = fromScale - startVector;
		stepCount = 0;
		isReversed = true;
	}






}
