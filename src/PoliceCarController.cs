/*
 * Moves a car each physics step by setting its Rigidbody velocity along its flattened forward
 * direction, easing currentSpeed toward targetSpeed through a clamped acceleration value. With
 * pursuitCar set, it steers toward targetPointChase and loses health on Player or HeroCar hits,
 * exploding at zero health and then either ending the game or raising resetCar. Otherwise it spins
 * in place while STOP_ACCELERATION or heroCarAvoidBump is active. OnCollisionEnter sets
 * hitCounter, turn direction and health, and FixedUpdate uses them over the following steps.
 * Update toggles lights, spins wheels and lifts fallen cars; everything waits for Game.gameState
 * to be Running.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PoliceCarController : MonoBehaviour
{
    [Header("Speed Variables")]
    public float maxSpeed = 15;
    public float accleration = 1;
    public float rotSpeed = 100;
    public float deacclerationFactor = 0.85f;
    [Header("Health")]
    public float healthPursuitCar = 5;
    float reducedTorqueFactor = 2;
    float torqueMagnitude = 1f;

    [Header("Body Transform")]
    public Transform carBody;
    public CheckpointTrigger ckPtTriggerPursuit;
    public float currentSpeed;
    public float targetSpeed;
    public bool pursuitCar;
    public int heroCarAvoidBump;
    float startHealth;

    public Slider healthSlider;
    [Header("Wheel")]
    public GameObject[] wheel;
    public bool carExploded;
    float reducedTorque;
    public bool playOnStart = true;

    float steerAxisValue;
    public ParticleSystem explosionPursuitCar;
    public float steer;
    Transform myTransform;
    Quaternion targetRotation;
    public Rigidbody rb;
    public bool collisionHappened;
    public Vector3 targetPointChase = new Vector3(0, 0, 0);

    public bool chaseTurnDirectionClockWise;
    public bool STOP_ACCELERATION;
    public int startCounter;
    public static int side;
    public int hitCounter;
    public int hitPosition;
    public bool heroCarNearBy;
    public int pursuitCarSpeedIncreaseCounter;
    public Transform target;
    public bool resetCar;
    public GameObject lightsOn;
    public GameObject lightOnRest;
    public int stopAccelerationCounter;
    private int fixedUpdateCounter;

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Non-pursuit cars gain 10% and pursuit cars 30%, so 15 becomes 16.5 or 19.5; targetSpeed
        // below copies the raised value.
        maxSpeed = maxSpeed * ((pursuitCar == false) ? 1.1f : 1.3f);     // Increase max speed
        myTransform = transform;
        targetRotation = Quaternion.identity;
        reducedTorque = 1;

        rb = gameObject.GetComponent<Rigidbody>();

        targetSpeed = maxSpeed;

        // side is static and shared by every instance, so each started car takes the next of four
        // hit positions: the first and fifth get 0, the second gets 1.
        hitPosition = side % 4;
        side++;

        startHealth = healthPursuitCar;

        stopAccelerationCounter = 0;
        // The assigned light object is switched off, then the reference is replaced by
        // lightOnRest, so Update toggles lightOnRest from here on (or nothing if that is
        // unassigned).
        if (lightsOn != null)
        {
            lightsOn.SetActive(false);
            lightsOn = lightOnRest;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.gameState != GameState.Running)
            return;
        if (lightsOn != null)
        {
            // Lights come on while the car brakes below max speed, or while a stop or hit recovery
            // is active.
            if ((currentSpeed < maxSpeed && accleration <= 0) || (STOP_ACCELERATION == true || hitCounter > 0))
            {
                if (lightsOn.activeSelf == false)
                {
                    lightsOn.SetActive(true);
                }
            }

        }

        if (lightsOn != null)
        {
            // Lights go off once the car accelerates or reaches max speed, but only when no stop
            // or hit is active, so this never undoes the switch-on above in the same frame.
            if (accleration > 0 || (currentSpeed >= maxSpeed))
            {
                if (STOP_ACCELERATION == false && hitCounter <= 0)
                {
                    if (lightsOn.activeSelf == true)
                    {
                        lightsOn.SetActive(false);
                    }
                }

            }
        }
        if (playOnStart == false)
        {
            return;
        }
        // Wheel spin scales with the speed ratio: at half of max speed the base turn is 15 degrees
        // per frame.
        float speed = 30 * currentSpeed / maxSpeed;
        float localSteer = steer * 50;
        for (int i = 0; i < wheel.Length; i++)
        {
            // A null wheel returns from Update, skipping the remaining wheels and the fall check
            // below.
            if (wheel[i] == null)
                return;
            float wheelRotation = speed + wheel[i].transform.rotation.x;
            while (wheelRotation > 360) wheelRotation -= 360;
            while (wheelRotation < 0) wheelRotation += 360;
            if (i > 1)
                localSteer = 0;
            wheel[i].transform.Rotate(Vector3.right, wheelRotation);
        }
        // A car that drops below y = -100 is put back at y = 5; only non-pursuit cars also have
        // velocity and spin cleared.
        if (transform.position.y <= -100)
        {
            transform.position = new Vector3(transform.position.x, 5, transform.position.z);
            if (pursuitCar == false)
            {
                rb.angularVelocity = new Vector3(0f, 0f, 0);
                rb.velocity = new Vector3(0f, 0f, 0);
            }
        }
    }
    private void FixedUpdate()
    {
        if (Game.gameState != GameState.Running)
            return;
        // The post-increment lets the body run only when the counter was even, i.e. every other
        // physics step, so countdowns such as hitCounter = 8 last 16 fixed steps.
        if (fixedUpdateCounter++ % 2 != 0)
            return;
        // After a run the counter is always odd, so it is reset to 1 and just alternates between 1
        // and 2 instead of growing.
        if (fixedUpdateCounter % 2 == 1)
        {
            fixedUpdateCounter = 1;
        }
        // This countdown is set to 8 together with STOP_ACCELERATION below; reaching zero clears
        // the flag.
        if (stopAccelerationCounter > 0)
        {
            stopAccelerationCounter--;
            if (stopAccelerationCounter == 0)
            {
                STOP_ACCELERATION = false;
            }
        }
        // An exploded pursuit car with no checkpoint trigger gets target speed 0, and its
        // acceleration is pushed down by 5 so it brakes.
        if (pursuitCar == true && carExploded == true)
        {
            if(ckPtTriggerPursuit == null)
            {
                targetSpeed = 0;
                accleration -= 5;
            }
        }
        if (playOnStart == false)
        {
            return;
        }
        // While heroCarAvoidBump counts down or STOP_ACCELERATION is set, non-pursuit cars turn in
        // place.
        if (heroCarAvoidBump > 0)
        {
            heroCarAvoidBump--;
        }
        if (STOP_ACCELERATION == true || heroCarAvoidBump > 0)
        {
            if (pursuitCar == false)
            {
                {
                    // The turn scales with speed but never below 0.2: with a 0.02 s step that is
                    // 7.2 degrees per run at rest and about 36 at full speed; the sign follows
                    // chaseTurnDirectionClockWise.
                    float speedFactor = (currentSpeed / maxSpeed) + 0.01f;
                    if (speedFactor < 0.2f)
                        speedFactor = 0.2f;
                    if (chaseTurnDirectionClockWise == false)
                    {
                        transform.Rotate(0f, 180 * Time.fixedDeltaTime * 10 * speedFactor, 0f);
                    }
                    else
                    {
                        transform.Rotate(0f, -180 * Time.fixedDeltaTime * 10 * speedFactor, 0f);
                    }
                }
            }

        }
        // Speed is re-read from the physics velocity each run, so the easing starts from the
        // actual speed after collisions.
        currentSpeed = rb.velocity.magnitude;
        float speedMultiplier = 1; // Helps us make the car move faster depending upon enemy car distance
        Vector3 forwardDirection;
        // With a target, speedMultiplier starts as the squared distance; non-pursuit cars turn it
        // into 2.1 beyond 200 units (40000 squared) or 1 otherwise, while pursuit cars keep the
        // raw value.
        if (target)
        {
            forwardDirection = target.position - rb.position;
            speedMultiplier = forwardDirection.sqrMagnitude;
        }
        if (pursuitCar == false)
        {
            if (speedMultiplier > 40000)
            {
                speedMultiplier = 2.1f;
            }
            else
            {
                speedMultiplier = 1;
            }
        }
        // Speeding up, acceleration rises by 0.001 per run, clamped to 0.04..0.6. Slowing down, it
        // falls by 0.001 (0.01 with heroCarNearBy) and is clamped to -0.5..0 (-5..0); e.g. 0.2
        // while too fast drops straight to 0.
        if (currentSpeed != targetSpeed)
        {
            if ((targetSpeed * speedMultiplier) > currentSpeed)
            {
                accleration += 0.001f;  //Increase gradually
                if (accleration < 0.04f)
                    accleration = 0.04f;
                if (accleration > 0.6f)
                    accleration = 0.6f;
            }
            else if ((targetSpeed * speedMultiplier) < currentSpeed)
            {
                accleration -= 0.001f * ((!heroCarNearBy)? 1 : 10);  //Decrease gradually
                if (accleration > 0)
                    accleration = 0;
                if (accleration < -0.5f * ((!heroCarNearBy) ? 1 : 10))
                    accleration = -0.5f * ((!heroCarNearBy) ? 1 : 10);
            }
            currentSpeed += accleration;
        }
        // Forward is flattened and normalised so pitch does not change horizontal speed; the
        // velocity set below keeps a falling y but clips rising y to 0.
        Vector3 forward = transform.forward;
        forward.y = 0f;
        forward = forward / forward.magnitude;
        if (hitCounter <= 0)  //Normal Movement
        {
            // Velocity is only written while speed differs from the scaled target; non-pursuit
            // cars also lose any spin here.
            if (currentSpeed != targetSpeed * speedMultiplier)
            {
                if (pursuitCar == false)
                {
                    rb.angularVelocity = new Vector3(0f, 0f, 0);
                }
                rb.velocity = new Vector3((forward.x) * currentSpeed, ((rb.velocity.y > 0) ? 0 : rb.velocity.y), (forward.z) * currentSpeed);
            }
            if(pursuitCar == true)
            {
                if (STOP_ACCELERATION == false)
                {
                    // The cross product of the desired and current horizontal directions gives a y
                    // whose sign picks the turn way and whose size grows with the angle; times -10
                    // it becomes the yaw rate, and within 0.00001 per component the spin stops.
                    Vector3 desiredRotation =  targetPointChase - myTransform.position;
                    desiredRotation.y = 0f;
                    desiredRotation = desiredRotation / desiredRotation.magnitude;
                    // startCounter delays chase steering for the runs set by the STOP_ACCELERATION
                    // branch below.
                    if (startCounter <= 0)
                    {
                        if (desiredRotation.x > forward.x + 0.00001f || desiredRotation.x < forward.x - 0.00001f
                            || desiredRotation.z > forward.z + 0.00001f || desiredRotation.z < forward.z - 0.00001f)
                        {
                            var cross = Vector3.Cross(desiredRotation, forward);
                            rb.angularVelocity = new Vector3(0, cross.y * -10f, 0);
                        }
                        else
                        {
                            rb.angularVelocity = new Vector3(0f, 0f, 0f);
                            startCounter = 0;
                        }
                    }
                    else
                    {
                        startCounter--;
                        if (startCounter <= 0)
                        {
                            startCounter = 0;
                        }
                    }
                    // A pursuit car that should move but is at or below 0.5 is treated as stuck:
                    // it spins at 3 rad/s and blocks acceleration for 8 runs.
                    if (targetSpeed != 0 && currentSpeed <= 0.5f)
                    {
                        if (chaseTurnDirectionClockWise == false)
                        {
                            rb.angularVelocity = new Vector3(0, -3f, 0);
                        }
                        else
                        {
                            rb.angularVelocity = new Vector3(0, 3f, 0);
                        }
                        stopAccelerationCounter = 8;
                        STOP_ACCELERATION = true;
                    }
                }
                else
                {
                    // While stopped, the pursuit car turns at 10 times (speed ratio + 0.1), e.g. 6
                    // rad/s at half speed, or 8 rad/s when speed is exactly 0.
                    startCounter = 8;
                    if (chaseTurnDirectionClockWise == false)
                    {
                        rb.angularVelocity = new Vector3(0, 10f * ((currentSpeed != 0) ? ((currentSpeed / maxSpeed)+0.1f) : 0.8f), 0);
                    }
                    else
                    {
                        rb.angularVelocity = new Vector3(0, -10f * ((currentSpeed != 0) ? ((currentSpeed / maxSpeed) + 0.1f) : 0.8f), 0);
                    }
                }
            }
            // hitCounter is already zero or less here; this keeps it from staying negative.
            hitCounter = 0;
            if (pursuitCar == true)
            {
                if (pursuitCarSpeedIncreaseCounter <= 0)
                {
                    pursuitCarSpeedIncreaseCounter = 0;
                }
                else
                {
                    pursuitCarSpeedIncreaseCounter--;
                }
            }
        }
        else              //During Collision
        {
            // During a hit, a stuck pursuit car is pushed backward at 10 units/s, and a negative
            // targetSpeed drives the car along forward at currentSpeed.
            hitCounter--;
            if (pursuitCar == true && (currentSpeed <= 0.5f) && targetSpeed != 0)
            {
                rb.velocity = new Vector3((forward.x) * -10, ((rb.velocity.y > 0) ? 0 : rb.velocity.y), (forward.z) * -10);
            }
            if(targetSpeed < 0)
            {
                rb.velocity = new Vector3((forward.x) * currentSpeed, ((rb.velocity.y > 0) ? 0 : rb.velocity.y), (forward.z) * currentSpeed);
            }
        }

        // Pitch and roll are zeroed after each run so only yaw remains and the car stays upright.
        Vector3 eulerForCarRotationFix = transform.eulerAngles;
        if (eulerForCarRotationFix.x > 0.01 || eulerForCarRotationFix.x < -0.01 || eulerForCarRotationFix.z > 0.01 || eulerForCarRotationFix.z < -0.01)
        {
            eulerForCarRotationFix.x = 0;
            eulerForCarRotationFix.z = 0;
            transform.eulerAngles = eulerForCarRotationFix;
        }
    }
    private void OnCollisionEnter(Collision mCollision)
    {
        // Ground, road, terrain and destination contacts are not treated as hits.
        if (mCollision.gameObject.CompareTag("Destination") || mCollision.gameObject.CompareTag("Ground")
            || mCollision.gameObject.gameObject.name.Equals("Terrain") || mCollision.gameObject.gameObject.name.Equals("Quad 2")
            || mCollision.gameObject.gameObject.name.StartsWith("road") || mCollision.gameObject.gameObject.name.StartsWith("Road"))
        {
            return;
        }
        // On a front-collider hit, the y sign of the cross product of the contact normal and the
        // direction to targetPointChase picks the later turn direction.
        if (mCollision.contacts[0].thisCollider.name.Equals("frontCollider"))
        {
            if (Mathf.Sign(Vector3.Cross(mCollision.contacts[0].normal, targetPointChase - transform.position).y) == 1)
            {
                chaseTurnDirectionClockWise = false;
            }
            else
            {
                chaseTurnDirectionClockWise = true;
            }
        }
        // Every other contact starts an 8-run recovery, during which FixedUpdate skips normal
        // movement.
        hitCounter = 8;

        if (mCollision.gameObject.CompareTag("Player") || mCollision.gameObject.CompareTag("HeroCar"))
        {
            Rigidbody rb2 = mCollision.gameObject.GetComponent<Rigidbody>();
            // A non-pursuit car hit by a player with a Rigidbody stops dead; otherwise the car
            // loses one health, drops recovery and gets 1.5 times max speed as its target.
            if (rb2 && pursuitCar == false)
            {
                Vector3 collisionDirection = mCollision.contacts[0].normal;
                collisionDirection.y = 0;
                hitCounter = 8;
                accleration = 0;
                rb.velocity = new Vector3(0, 0, 0);
            }
            else
            {
                healthPursuitCar--;
                hitCounter = 0;
                pursuitCarSpeedIncreaseCounter = 40;
                targetSpeed = maxSpeed * 1.5f;
                // At zero health without a checkpoint trigger the game ends, 0.5 s after the
                // explosion if one is set; with a trigger the car is flagged for reset.
                // carExploded keeps the explosion and achievement count to one.
                if (healthPursuitCar <= 0)
                {
                    if (ckPtTriggerPursuit == null)
                    {
                        healthPursuitCar = 0;
                        if (explosionPursuitCar == null)
                        {
                            this.invokeGameOver();
                        }
                        if (explosionPursuitCar != null && carExploded == false)
                        {
                            AudioManager.instance.explodeSound.Play();
                            explosionPursuitCar.Play();
                            carExploded = true;
                            this.Invoke("invokeGameOver", .5f);
                            Game.achFive++;
                        }  
                    }
                    else
                    {
                        if (explosionPursuitCar != null && carExploded == false)
                        {
                            AudioManager.instance.explodeSound.Play();
                            explosionPursuitCar.Play();
                            carExploded = true;
                            this.Invoke("invokeResetCar", .5f);
                            Game.achFive++;
                        }
                        if (explosionPursuitCar == null)
                        {
                            invokeResetCar();
                        }
                    }
                }
                if (healthSlider)
                {
                    // E.g. 3 health left of a starting 5 shows 0.6.
                    healthSlider.value = CurrentHealthRatio;
                    Invoke("DeactivateSlider", 2f);
                }
            }
        }
        if (mCollision.gameObject.CompareTag("Police"))
        {
            // Against another police car, the turn direction comes from the relative headings;
            // recovery is 2 runs, or 8 with a full stop when the front collider hit.
            chaseTurnDirectionClockWise = ((Mathf.Sign(Vector3.Cross(transform.forward, mCollision.gameObject.transform.forward).y) <= 0)? true : false);
            hitCounter = 2;
            if (mCollision.contacts[0].thisCollider.name.Equals("frontCollider"))
            {
                rb.velocity = new Vector3(0, 0, 0);
                rb.angularVelocity = new Vector3(0, 0, 0);
                hitCounter = 8;
            }
        }
    }

    void invokeResetCar()
    {
        resetCar = true;
        // The checkpoint count is raised only if a score manager instance exists.
        if (ScoreVelrinorManager.instance != null)
        {
            ScoreVelrinorManager.instance.chkPointCount++;
        }
    }

    void invokeGameOver()
    {
        GameManager.instance.GameOver(false);
    }

    private void OnCollisionExit(Collision mCollision)
    {
        if (mCollision.gameObject.CompareTag("Destination") || mCollision.gameObject.CompareTag("Ground")
            || mCollision.gameObject.gameObject.name.Equals("Terrain") || mCollision.gameObject.gameObject.name.Equals("Quad 2")
            || mCollision.gameObject.gameObject.name.StartsWith("road") || mCollision.gameObject.gameObject.name.StartsWith("Road"))
        {
            return;
        }
        if (Game.gameState == GameState.GameOver)
            return;

        // Leaving a CarStop object restores reducedTorque to 1, the value SetTorque also uses on
        // restart.
        if (mCollision.gameObject.CompareTag("CarStop"))
        {
            reducedTorque = 1;
        }
    }

    /// <summary>
    /// steerAxisValue moves at most 5 units per second toward target; from 0 to 1 at 60 frames per
    /// second takes 12 frames.
    /// </summary>
    internal void UpdateAxisSteer(int target)
    {
        //Changing the value of steer from steering input
        steerAxisValue = Mathf.MoveTowards(steerAxisValue, target, 5 * Time.deltaTime);
    }

    internal void ResetSteer()
    {
        steerAxisValue = 0;
    }

    internal void SetTorque(float mReducedTorque)
    {
        reducedTorque = mReducedTorque;
    }

    internal void RestartCar()
    {
        SetTorque(1);
    }
    /// <summary>
    /// Ratio of health to the value captured in Start, going from 1 down toward 0 as hits land.
    /// </summary>
    public float CurrentHealthRatio
    {
        get { return healthPursuitCar / startHealth; }
    }

    void DeactivateSlider()
    {
    }
}
