using UnityEngine;

public class GizmoScript : MonoBehaviour 
{
	public Color gizmoColor = Color.blue;

	// Use this for initialization
	void Start () 
	{
	
	}

	/// <summary>
	/// Wire sphere marks the object; the red line shows its forward direction 5 units out in the
	/// Scene view.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		Gizmos.DrawWireSphere (transform.position, 1);

		//Draw a forward arrow
		Gizmos.color = Color.red;
		// Debug.DrawLine is used instead of Gizmos.DrawLine, so this line ignores gizmoColor.
		Debug.DrawLine(transform.position, transform.position + transform.forward * 5, Color.red);
	}
}
