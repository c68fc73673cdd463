// Stand-in for the vehicle-physics asset: FollowAI, the driver of a VehicleParent that, while enabled,
// steers toward its target and accelerates.
using System;
using UnityEngine;

[RequireComponent(typeof(VehicleParent))]
[DisallowMultipleComponent]
public class FollowAI : MonoBehaviour
{
	public Transform target;
	VehicleParent vp;

	void Awake()
	{
		vp = GetComponent<VehicleParent>();
	}

	void FixedUpdate()
	{
		if (!target)
			return;
		Vector3 dir = target.position - transform.position;
		dir.y = 0;
		if (dir.sqrMagnitude < 0.0001f)
			return;
		dir = dir.normalized;
		// Full lock once the target is 30 degrees or more to one side, or behind.
		float side = Vector3.Dot(transform.right, dir);
		float steer = Vector3.Dot(transform.forward, dir) < 0f ? (side < 0f ? -1f : 1f) : Math.Clamp(side * 2f, -1f, 1f);
		vp.SetSteer(steer);
		vp.SetAccel(1f);
		vp.SetBrake(0f);
		vp.SetEbrake(0f);
	}
}
