// Stand-in for the vehicle-physics asset: VehicleParent, the car body. Accel, brake, steer and e-brake
// input drive its Rigidbody at each fixed step; velMag is the Rigidbody's speed in metres per second.
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[DisallowMultipleComponent]
public class VehicleParent : MonoBehaviour
{
	public Rigidbody rb;
	public Transform[] wheels;
	public ParticleSystem explosionHeroCar;
	public ParticleSystem sparks;
	public ParticleSystem sparks1;

	[Header("Drive (m/s, m/s², degrees per second)")]
	public float topSpeed = 30f;
	public float reverseSpeed = 6f;
	public float accelPower = 8f;
	public float brakePower = 16f;
	public float coastDrag = 2f;
	public float turnRate = 90f;
	public float fullTurnSpeed = 5f;	// below this speed the turn rate scales down to 0

	[Header("Project fields")]
	public bool STOP_ACCELERATION;		// while set the throttle does nothing
	public bool steerInputManual;		// the player is steering by hand right now (BasicInput)
	public bool chaseTurnDirectionClockWise;
	public Vector3 targetPointChase;
	public int driftCounter;

	float accelInput, brakeInput, steerInput, ebrakeInput;

	public float velMag {
		get { return rb ? rb.velocity.magnitude : 0f; }
	}

	public void SetAccel(float f) { accelInput = Math.Clamp(f, 0f, 1f); }
	public void SetBrake(float f) { brakeInput = Math.Clamp(f, 0f, 1f); }
	public void SetSteer(float f) { steerInput = Math.Clamp(f, -1f, 1f); }
	public void SetEbrake(float f) { ebrakeInput = Math.Clamp(f, 0f, 1f); }

	void Awake()
	{
		if (!rb)
			rb = GetComponent<Rigidbody>();
		if (!rb)
			rb = gameObject.AddComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		Vector3 fwd = transform.forward;
		fwd.y = 0;
		fwd = fwd.normalized;
		float speed = Vector3.Dot(rb.velocity, fwd);

		float accel = STOP_ACCELERATION ? 0f : accelInput;
		speed += (accel * accelPower - brakeInput * brakePower) * dt;
		if (accel == 0f && brakeInput == 0f)
			speed = Mathf.MoveTowards(speed, 0f, coastDrag * dt);
		speed = Mathf.MoveTowards(speed, 0f, ebrakeInput * brakePower * dt);
		speed = Math.Clamp(speed, -reverseSpeed, topSpeed);

		// The heading turns with steer, scaled by speed (none at rest) and reversed when backing up.
		float turn = steerInput * turnRate * dt * Math.Clamp(speed / fullTurnSpeed, -1f, 1f);
		if (turn != 0f) {
			transform.Rotate(0, turn, 0);
			fwd = transform.forward;
			fwd.y = 0;
			fwd = fwd.normalized;
		}
		rb.velocity = fwd * speed;
	}
}
