using UnityEngine;

/// <summary>
/// Per-wheel contact record. Being a class, assigning it shares the record rather than copying it.
/// </summary>
public class WheelContact {
	
	public bool		grounded;		// Is this wheel grounded
	public Collider col;			// Which collider associated with this wheel
	public Vector3	point;			// Contact point
	public Vector3	normal;			// Contact normal
	public Vector3	relativeVelocity;	// the velocity of the collider we are contacting with
	public float	distance;
	public float	surfaceFriction;// surface friction
	public int		surfaceType;
}
