using UnityEngine;

/// <summary>
/// On the menu camera: once CameraAnimate hands over in the garage, the horizontal input turns the
/// view around the podium car.
/// </summary>
public class GaragePodiumRotator : MonoBehaviour {

	public Transform target;		//the garage podium
	public float rotSpeed = 90f;	//degrees per second at full input

	void Update () {
		if(target == null)
			return;
		transform.RotateAround(target.position, Vector3.up, Input.GetAxis("Horizontal") * rotSpeed * Time.deltaTime);
		transform.LookAt(target);
	}
}
