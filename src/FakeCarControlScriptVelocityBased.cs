/*
 * Drives a non-player traffic car by setting its Rigidbody velocity and yaw rate directly instead
 * of applying forces. FixedUpdate does the work on every third physics step: it puts the car to
 * sleep when it is far from the hero car, ramps currentSpeed toward targetSpeed, pushes velocity
 * along the flattened forward axis, and yaws toward targetPointChase. OnCollisionEnter sets
 * hitCounter and chaseTurnDirectionClockWise, which FixedUpdate reads to pick between normal
 * chasing, spinning in place, and a post-hit recovery. Another component such as FollowWaypoint is
 * expected to keep targetSpeed and targetPointChase updated.
 */
using UnityEngine;

public class FakeCarControlScriptVelocityBased : MonoBehaviour {
    [Header("Speed Variables")]
    public float maxSpeed = 15;
    public float accleration = 1f;
	public float rotSpeed = 100;
	public float deacclerationFactor = .85f;

    [Header("Body Transform")]
    public Transform carBody;

    public float currentSpeed;
    public float targetSpeed;

    [Header("Health")]
    public float healthCar = 5;
    private float startHealth;

    [Header("Wheel")]
    public GameObject[] wheel;
    private float reducedTorque;
    private float reducedTorqueFactor = 2;
    private float steerAxisValue;
    public float steer;
    private Transform myTransform;
    private Quaternion targetRotation;

    public Rigidbody rb;

    public bool playOnStart = true;

    public bool collisionHappened = false;

    public bool chaseTurnDirectionClockWise;
    public bool STOP_ACCELERATION;
    public int startCounter;

    public Vector3 targetPointChase = new Vector3(0,0,0);

    /// <summary>
    /// Shared by every instance, so each new car takes the next value in turn.
    /// </summary>
    public static int side;

    private float torqueMagnitude = 1;

    //Traffic
    public int hitCounter = 0;
    public int hitPosition;
    public int counterFixedUpadte = 0;

    /// <summary>
    /// Compared against a squared horizontal distance, so 100000 means roughly 316 units.
    /// </summary>
    public static int distanceFromHeroCarToStop = 100000;

    public GameObject abuseQuad;

    public GameObject lightOn, lightOff;
    public bool lightOnBool = true;

    public bool stopCar = false;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start () {        
        myTransform = transform;
		targetRotation = Quaternion.identity;
        reducedTorque = 1;
        rb = gameObject.GetComponent<Rigidbody>();
        targetSpeed = maxSpeed;

        // Gives successive cars the hit positions 0, 1, 2, 3, 0 and so on.
        hitPosition = side % 4;
        side++;

        startHealth = healthCar;
        // The int overload excludes the upper bound, so this yields 0 to 19.
        counterFixedUpadte = Random.Range(0, 20);

        DeactivateAbuse();

        // With no light assigned in the inspector, a light is searched for by child path, and
        // lightOnBool stays false unless it is found.
        if(lightOn == null) {
            lightOnBool = false;
            Transform lightParent = transform.Find("Traffic_car02");
            if(lightParent) {
                Transform lightChild = lightParent.transform.Find("backlightBoth");
                if(lightChild) {
                    lightOn = lightChild.gameObject;
                    lightOnBool = true;
                }
            }
        }
    }


    private int fixedUpdateCounter = 0;

    void Update() {

    }

    void FixedUpdate() {
        // A targetSpeed of 0 stops all driving, which is how a waypoint follower halts the car.
        if(!playOnStart) {
            return;
        }

        if(targetSpeed == 0) {
            return;
        }

        // The counter passes on 0 and then on every multiple of 3 and is reset to 1 after passing.
        // The sequence 0, 1, 2, 3 gives pass, skip, skip, pass, so the logic runs once per three
        // physics steps and the counter stays small.
        if((fixedUpdateCounter++ % 3) != 0) {
            return;
        }
        if(fixedUpdateCounter % 3 == 1) {
            fixedUpdateCounter = 1;
        }

        Vector3 distanceFromHeroCar = HeroCarProperty.instance.position - rb.position;
        distanceFromHeroCar.y = 0;

        // Beyond the cutoff the car's motion is zeroed once and it is put to sleep. Later steps
        // return at IsSleeping until the hero car comes back within range.
        if(distanceFromHeroCar.sqrMagnitude > distanceFromHeroCarToStop) {
            stopCar = true;
            if(rb.IsSleeping()) {
                return;
            }
            currentSpeed = rb.velocity.magnitude;
            if(currentSpeed != 0) {
                rb.velocity = new Vector3(0, 0, 0);
            }
            if(rb.angularVelocity.sqrMagnitude != 0) {
                rb.angularVelocity = new Vector3(0, 0, 0);
            }
            rb.Sleep();
            return;
        } else {
            stopCar = false;
        }

        currentSpeed = rb.velocity.magnitude;  // for all fixed updates call this before if for sleep

        Vector3 rot = rb.rotation.eulerAngles;

        // eulerAngles are reported in 0 to 360, so a small negative tilt reads as about 355 and
        // also triggers this reset of pitch and roll.
        if(rot.x > 5 || rot.x < -5 || rot.z > 5 || rot.z < -5) {
            rot.x = 0;
            rot.z = 0;
            transform.eulerAngles = rot;
        }

        float prevSpeed = currentSpeed;

        // With STOP_ACCELERATION the goal is a third of targetSpeed. For example, a targetSpeed of
        // 15 gives a goal of 5.
        if(currentSpeed != (STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed)) {
            if((STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed) > currentSpeed) {
                // The speed-up rate grows by 0.005 per step, clamped to 0.5 to 5. After a slowdown
                // left it negative, it restarts at 0.5. For example, at 10 heading to 15 with a
                // rate of 1, the new speed is 11.005.
                accleration += .005f;
                if(accleration < .5f) {
                    accleration = .5f;
                } else if(accleration > 5) {
                    accleration = 5;
                }

                currentSpeed += accleration;
                if(currentSpeed >  (STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed)) {
                    currentSpeed = (STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed);
                }

            } else if((STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed) < currentSpeed) {
				// Any positive rate is first clamped to 0, so slowing starts gently and grows by
				// 0.0015 per step down to -1.
				accleration -= .0015f;
                if(accleration > 0) {
                    accleration = 0;
                }else if(accleration < -1) {
                    accleration = -1;
                }

                currentSpeed += accleration;
                if(currentSpeed <  (STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed)) {
                    currentSpeed = (STOP_ACCELERATION ? targetSpeed / 3 : targetSpeed);
                }
            }
        }

        Vector3 unitVelocity = transform.forward;
        unitVelocity.y = 0;
        unitVelocity /= unitVelocity.magnitude;

        if(hitCounter <= 0) {
            // Horizontal velocity is overwritten only when it drifts more than 0.0001 from the
            // desired value. Upward vertical velocity is dropped, but falling is kept.
            if (rb.velocity.x > unitVelocity.x * currentSpeed + .0001f || rb.velocity.x < unitVelocity.x * currentSpeed - .0001f || rb.velocity.z > unitVelocity.z * currentSpeed + .0001f || rb.velocity.z < unitVelocity.z * currentSpeed - .0001f) {
                rb.velocity = new Vector3(unitVelocity.x * currentSpeed, rb.velocity.y > 0 ? 0 : rb.velocity.y, unitVelocity.z * currentSpeed);
            }

            if(!STOP_ACCELERATION) {
                Vector3 unitDirectionChase = targetPointChase - rb.position;
                unitDirectionChase.y = 0;
                unitDirectionChase /= unitDirectionChase.magnitude;

                if(startCounter <= 0) {

                    if(unitDirectionChase.x > unitVelocity.x + 0.00001f || unitDirectionChase.x < unitVelocity.x - 0.00001f || unitDirectionChase.z > unitVelocity.z + 0.00001f || unitDirectionChase.z < unitVelocity.z - 0.00001f) {
                        // The Y of the cross product gives the turn side. With heading (0,0,1) and
                        // target (1,0,0), crossY is -1, so the yaw rate is +6 and the car turns
                        // toward +x. Magnitudes are kept at 0.1 or more so the car always turns at
                        // least 0.6 rad/s.
                        float crossY = Vector3.Cross(unitDirectionChase, unitVelocity).y;
                        if(crossY > 0) {
                            if(crossY < .1f) {
                                crossY = 0.1f;
                            }
                        } else {
                            if(crossY > -.1f) {
                                crossY = -0.1f;
                            }
                        }

                        rb.angularVelocity = new Vector3(0, crossY * -6, 0);
                    } else {
                        rb.angularVelocity = new Vector3(0, 0, 0);
                        startCounter = 0;
                    }
                } else {
                    // While startCounter is above zero, chase steering is skipped and the last yaw
                    // rate carries on.
                    startCounter--;
                    if(startCounter <= 0) {
                        startCounter = 0;
                    }
                }
            } else {
                // Stop mode keeps startCounter at 20, so chasing resumes only 20 runs (60 physics
                // steps) after STOP_ACCELERATION clears. Meanwhile the car spins at 3 rad/s when
                // nearly stopped. Otherwise the rate is 6*(speed/maxSpeed+0.1), for example
                // 6*(5/15+0.1), which is about 2.6.
                startCounter = 20;
                if(!chaseTurnDirectionClockWise) {
                    rb.angularVelocity = new Vector3( 0, 6 * (prevSpeed < .5f ? .5f : currentSpeed / maxSpeed + .1f), 0);
                } else {
                    rb.angularVelocity = new Vector3( 0, -6 * (prevSpeed < .5f ? .5f : currentSpeed / maxSpeed + .1f), 0);
                }
            }
            hitCounter = 0;
        } else {
            hitCounter--;
            // During recovery a stalled car is pushed backward at 10 units/s. Pitch and roll spin
            // are cleared, but yaw is kept.
            if(prevSpeed <= .5f && targetSpeed != 0) {
                rb.velocity = new Vector3(unitVelocity.x * -10, rb.velocity.y > 0 ? 0 : rb.velocity.y, unitVelocity.z * -10);
            }
            if(targetSpeed < 0) {
                rb.velocity = new Vector3(unitVelocity.x * currentSpeed, rb.velocity.y > 0 ? 0 : rb.velocity.y, unitVelocity.z * currentSpeed);
            }
            rb.angularVelocity = new Vector3(0, rb.angularVelocity.y, 0);
        }
    }

    private void OnCollisionEnter(Collision mCollision)
    {
        if(mCollision.contacts.Length <= 0) {
            return;
        }

        // Ground contacts and trigger colliders never count as hits.
        if(mCollision.gameObject.CompareTag("Ground")|| mCollision.contacts[0].otherCollider.isTrigger) {
            return;
        }

        if(hitCounter <= 0) {    
            // The sign of the cross product of the contact normal and the direction to the chase
            // target picks the spin direction. Mathf.Sign returns 1 for zero, which selects
            // counter-clockwise.
            chaseTurnDirectionClockWise = Mathf.Sign(Vector3.Cross(mCollision.contacts[0].normal, targetPointChase - transform.position).y) == 1 ? false : true;
        }
        if(hitCounter <= 0) {
            if(STOP_ACCELERATION) {
                // 50 runs is about 150 physics steps of recovery. It is set only in stop mode.
                hitCounter = 50;
            }
        }

        // Hits from these tags cost one health point and clear hitCounter, which cancels the
        // recovery set just above.
        if(mCollision.gameObject.CompareTag("HeroCar")|| mCollision.gameObject.CompareTag("PursuitCar") || mCollision.gameObject.CompareTag("Police")) {
            healthCar--;
            hitCounter = 0;
        }
    }
    

    internal void RestartCar()
    {
        SetTorque(1);
    }

    internal void SetTorque(float mReducedTorque)
    {
        reducedTorque = mReducedTorque;
    }

    private float CurrentHealthRatio {
        get {
            // Equals 1 at start and falls toward 0 as healthCar is decremented.
            return healthCar / startHealth;
        }
    }

    internal void ResetSteer()
    {
        steerAxisValue = 0;
    }

    internal void UpdateAxisSteer(int target)
    {
        // Moves at most 5 units per second. For example, at 60 fps it takes 12 frames to go from 0
        // to 1.
        steerAxisValue = Mathf.MoveTowards(steerAxisValue, target, 5 * Time.deltaTime);
    }

    public void ActivateAbuse() {
        if(abuseQuad != null) {
            // Only an inactive quad is shown and scheduled to hide after 2 seconds, so repeat
            // calls do not extend the display. The sound still plays on every call.
            if(!abuseQuad.activeSelf) {
                abuseQuad.SetActive(true);
                Invoke("DeactivateAbuse", 2);
            }
        }

        AudioManager.instance.PlayTrafficSound();
    }

    public void DeactivateAbuse() {
        if(abuseQuad != null) {
            abuseQuad.SetActive(false);
        }
    }
}
