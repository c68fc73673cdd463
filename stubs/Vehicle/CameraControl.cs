// Stand-in for the vehicle-physics asset: CameraControl, the chase camera. While enabled it follows its
// target car from behind; SetInput turns the view around the car (X) and raises it (Y).
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public Transform target;
	public float distance = 6f;
	public float height = 2.5f;
	float xInput, yInput;

	public void SetInput(float X, float Y)
	{
		xInput = X;
		yInput = Y;
	}

	void LateUpdate()
	{
		if (!target)
			return;
		Vector3 fwd = target.forward;
		fwd.y = 0;
		transform.position = target.position - fwd.normalized * distance + Vector3.up * (height * (1f + yInput));
		if (xInput != 0f)
			transform.RotateAround(target.position, Vector3.up, xInput * 180f);
		transform.LookAt(target);
	}
}
