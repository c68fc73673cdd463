/*
 * Moves this object toward a point beside a chosen transform at speed units per second, then sets
 * destinationReached for other scripts to check.
 */
using UnityEngine;

public class RaycastScript : MonoBehaviour {

	public static RaycastScript instance;
	public float speed = 10;
	public Vector3 targetPos;
	public bool canAnimate;
	Vector3 startPos;
	public bool destinationReached;
	internal int houseSelected;




	// Use this for initialization
	void Awake () {
		instance = this;
	}

	private void Start()
	{
		startPos = transform.position;
	}

	// Update is called once per frame
	void Update () {
		if (canAnimate) {
			transform.position = Vector3.MoveTowards (transform.position, targetPos, Time.deltaTime * speed);
			if (transform.position == targetPos) {
				destinationReached = true;
				canAnimate = false;
			}
		}
	}

	public void TargetPosition(Transform mTarget)
	{
		canAnimate = true;
		// TransformPoint applies mTarget's position, rotation and scale; for an unscaled,
		// unrotated target, the point is 25 units along x and 2.5 units up from it.
		targetPos =mTarget.TransformPoint(25f, 2.5f, 0f);
		destinationReached = false;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
