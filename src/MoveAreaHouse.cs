/*
 * Slides this object along x to a target, at 130 units per second, after SetOffset. SetPositionX
 * jumps instantly and also resets the target, so a slide in progress stops where the jump lands.
 */
using UnityEngine;

public class MoveAreaHouse : MonoBehaviour {

	public float OffsetX;
	Vector3 targetPosition;
	public bool moveHouse;

	// Use this for initialization
	void Start () {

		 targetPosition= transform.position;
		Debug.Log("MoveAreaHouse"+gameObject.name);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (moveHouse) {
			transform.position = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * 130f);
			if (transform.position == targetPosition)
				moveHouse = false;
		}
	}

	/// <summary>
	/// The target is taken from the current position, so calling this during a slide offsets from
	/// wherever the object is now, not from its previous target.
	/// </summary>
	public void SetOffset(float mValue)
	{
		OffsetX = mValue;
		targetPosition= transform.position;
		targetPosition.x += OffsetX;
		moveHouse = true;
	}

	public void SetPositionX(float setValueX)
	{
		Vector3 temp = transform.position;
		temp.x += setValueX;
		transform.position = temp;

		targetPosition = transform.position;
	}
}
