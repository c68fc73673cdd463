// Stand-in for the vehicle-physics asset: BasicInput, the player's input for a VehicleParent.
// While enabled, the "Vertical" axis accelerates (above 0) or brakes (below 0) and "Horizontal" steers.
using System;
using UnityEngine;

[RequireComponent(typeof(VehicleParent))]
[DisallowMultipleComponent]
public class BasicInput : MonoBehaviour
{
	VehicleParent vp;

	void Awake()
	{
		vp = GetComponent<VehicleParent>();
	}

	void Update()
	{
		float v = Input.GetAxis("Vertical");
		float h = Input.GetAxis("Horizontal");
		vp.SetAccel(Math.Max(v, 0f));
		vp.SetBrake(Math.Max(-v, 0f));
		vp.SetSteer(h);
		vp.steerInputManual = h != 0f;
	}

	void OnDisable()
	{
		if (vp)
			vp.steerInputManual = false;
	}
}
