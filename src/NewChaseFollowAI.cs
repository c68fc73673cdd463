/*
 * Drives a police car after a target by writing target speed, steering and a chase point into the
 * PoliceCarController on the same object each update. While the target is in line of sight, or was
 * seen recently, the car aims at a point beside the target that is offset and led by its velocity,
 * and stops when it sits right in front of it. Once sight is lost, the car falls back to the
 * shared waypoint graph in AllWayPoints. It picks a start waypoint near itself and a goal near the
 * target and searches for the next hop. InitializeTarget caches what Update reads from the target,
 * and Start and any target change call it.
 */
using System.Collections; 
using UnityEngine;
using System.Collections.Generic;

public class NewChaseFollowAI : MonoBehaviour
{
    // Local references
    private Transform tr;
    private Rigidbody rb;
    private PoliceCarController vp;

    public Transform target;		                // The target object
    private Transform targetPrev;                   // Previous target
    private Rigidbody targetBody;
    private Vector3 targetPoint;
    private bool targetVisible;
    private bool targetIsWaypoint;
    private VehicleWaypoint targetWaypoint;

    /// <summary>
    /// Last position where the target was seen; the car drives here for up to lastSeenCounter
    /// updates after losing sight.
    /// </summary>
    private Vector3 lastTargetSeenPosition = new Vector3(0, 0, 0);
    private bool lastTargetSeen;
    /// <summary>
    /// Counts down once per update in the last-seen branch; reset to 80 * 30 = 2400 whenever the
    /// target is visible.
    /// </summary>
    private int lastSeenCounter;
    /// <summary>
    /// Result of the line-of-sight check to the current waypoint aim point; false makes the car
    /// choose a new waypoint.
    /// </summary>
    private bool nextTargetVisibleStatus=true;
    private bool heroCarSeenStatus;
    /// <summary>
    /// Linecasts run only on updates where this value is a multiple of ten.
    /// </summary>
    private int counterToCheckheroCarStatus;

    public float followDistance;                    // Distance to target where it should stop, also used to detect if arrived at waypoint
    bool close;                                     // Stores whether the target is close or not, used internally
    private float initialSpeed;
    private float prevSpeed;
    private float brakeTime;
    private float prevDistance;

    /// <summary>
    /// Ten waypoints nearest the target (HP) and nearest this car (PP), nearest first, filled by
    /// the two getNearestPoint...List methods.
    /// </summary>
    private VehicleWaypoint[] nearestPointHPList = new VehicleWaypoint[10];
    private VehicleWaypoint[] nearestPointPPList = new VehicleWaypoint[10];
    /// <summary>
    /// Sorted distances used as scratch by both nearest lists; each list method resets it first, so
    /// it only holds the last list's distances.
    /// </summary>
    private float[] distance = new float[] { 9999999, 9999999, 9999999, 9999999, 9999999, 9999999, 9999999, 9999999, 9999999, 9999999 };

    private int justLiketat;

    [Range(0, 1)]
    [Tooltip("Percentage of maximum speed to drive at")]
    public float speed = 1.0f;						// Overall speed of the vehicle        

    [Tooltip("Mask for which objects can block the view of the target")]
    public LayerMask viewBlockMask;

    [Tooltip("Time limit in seconds which the vehicle is stuck before attempting to reverse")]
    public float stopTimeReverse = 1;                // Time limit in seconds which the vehicle is stuck before attemptimg to reverse

    [Tooltip("Duration in seconds the vehicle will reverse after getting stuck")]
    public float reverseAttemptTime = 1;             // Seconds the vehicle will reverse once attempted

    [Tooltip("How many times the vehicle will attempt reversing before resetting, -1 = no reset")]
    public int resetReverseCount = 1;                // How many times the vehicle will attempt to reverse before resetting, -1 = no reset

    [Tooltip("Seconds a vehicle will be rolled over before resetting, -1 = no reset")]
    public float rollResetTime = 3;                  // Seconds the vehicle will be rolled over before resetting, -1 = no reset

    private Vector3 dirToTarget;					// The direction in world space to the target
    private float lookDot;							// Determines if the target is infront based on steering
    private float steerDot;							// Steer value of which direction and how hard to steer
    private float stoppedTime;						// Time for when reverse mode is activated
    private float reverseTime;						// Time for when reverse mode is over
    private int reverseAttempts;                 // Stores how many reversals have been made in an attempt to get unstuck
    private float rolledOverTime;                      // The amount of seconds that the vehicle has been rolled

    /// <summary>
    /// Own position, copied from the transform at the start of each active update.
    /// </summary>
    public Vector3 pos = Vector3.zero;

    void Start()
    {
        tr = transform;
        rb = GetComponent<Rigidbody>();
        vp = GetComponent<PoliceCarController>();

        initialSpeed = speed;
        // Starting at the car's own position puts the first waypoint-mode check within 5 units, so
        // a waypoint is chosen on the first update without sight.
        targetPoint = tr.transform.position;

        counterToCheckheroCarStatus = 0;

        // Setup target
        InitializeTarget();
    }
    void Update()
    {
        // With zero delta time the look vector passed to LookRotation and the Slerp factors would
        // be zero, so the update is skipped.
        if (Time.deltaTime == 0)
        {
            return;
        }

        // Nothing moves until the controller's playOnStart flag is set.
        if (vp.playOnStart == false)
        {
            return;
        }

        pos = tr.position;


        if (target)
        {
            // A new target needs its Rigidbody and waypoint component cached before the point
            // calculations below read targetBody.
            if (target != targetPrev)
            {                
                InitializeTarget();
            }

            targetPrev = target;
            targetIsWaypoint = false;

            
            if (counterToCheckheroCarStatus % 10 == 0)
            {
                // A clear linecast against viewBlockMask counts as visible; heroCarSeenStatus
                // keeps the result between checks.
                targetVisible = !Physics.Linecast(pos, target.position, viewBlockMask);
                heroCarSeenStatus = targetVisible;
            }



            
            if (vp.STOP_ACCELERATION == false && vp.heroCarNearBy == false)
            {
                // Target speed is reset to full each update; the later steps only lower it, to
                // half when misaligned or to zero when in front of the target.
                vp.targetSpeed = vp.maxSpeed;
            }

            // The target branch runs while the target is seen or while a last-seen position is
            // still live; otherwise the car follows waypoints.
            if (heroCarSeenStatus == true || targetIsWaypoint == true || (heroCarSeenStatus == false && lastTargetSeen == true))
            {
                // Setting the target position to the targets position
                switch (vp.hitPosition)
                {
                    case 0:
                        targetPoint = (targetBody != null ? target.position + target.right.normalized * 0.5f + targetBody.velocity * 1.0f : target.position);
                        break;
                    case 1:
                        targetPoint = (targetBody != null ? target.position - target.right.normalized * 0.5f + targetBody.velocity * 1.0f : target.position);
                        break;
                    case 2:
                        targetPoint = (targetBody != null ? target.position + target.forward.normalized * 1.0f + targetBody.velocity * 1.0f : target.position);
                        break;
                    case 3:
                        targetPoint = (targetBody != null ? target.position - target.forward.normalized * 1.0f + targetBody.velocity * 1.0f : target.position);
                        break;
                    default:
                        targetPoint = (targetBody != null ? target.position + targetBody.velocity * 0.5f : target.position);
                        break;
                }
                
                // Clearing targetSET makes the next getNextTargetPoint call head to the nearest
                // visible waypoint to the car before it runs a path search.
                targetSET = false;

                // Sight is lost but a sighting exists: the car aims at it until within 5 units by
                // x plus z distance or until the counter runs out, after which the waypoint branch
                // takes over.
                if (heroCarSeenStatus == false && lastTargetSeen == true)
                {
                    targetPoint = lastTargetSeenPosition;
                    lastSeenCounter--;
                    if ((Mathf.Abs(pos.x - targetPoint.x) + Mathf.Abs(pos.z - targetPoint.z)) < 5.0f || lastSeenCounter <= 0)
                    {
                        lastTargetSeen = false;
                    }                    
                }

                if (heroCarSeenStatus == true)
                {
                    lastTargetSeenPosition = target.position;
                    lastTargetSeen = true;
                    lastSeenCounter = 80 * 30;
                }

                // Steering is held off while the controller blocks acceleration and for the
                // startCounter updates after it is released.
                if (vp.STOP_ACCELERATION == false && vp.startCounter <= 0)
                {
                    // Find the vector to the target
                    Vector3 rotVectorToTarget = targetPoint - pos;
                    // Flattening to the ground plane keeps the car from pitching toward a target
                    // above or below it.
                    rotVectorToTarget.y = 0.0f;

                    // LookRotation uses only the direction, so the deltaTime scaling does not
                    // change it. The turn rate grows with the car's speed fraction, so a stopped
                    // car does not turn here.
                    tr.rotation = Quaternion.Slerp(tr.rotation, Quaternion.LookRotation(rotVectorToTarget.normalized * Time.deltaTime, GlobalControl.worldUpDir), Time.deltaTime * 5.0f * (vp.currentSpeed / vp.maxSpeed));

                    // The absolute dot counts the target as aligned whether it is ahead or behind.
                    // Below 0.9, about 26 degrees off either axis, the target speed is halved
                    // unless the hero car is near.
                    lookDot = Vector3.Dot(rotVectorToTarget.normalized, tr.forward);
                    if (lookDot < 0)
                    {
                        lookDot = lookDot * (-1);
                    }

                    if (lookDot < 0.9f && vp.heroCarNearBy == false)
                    {
                        vp.targetSpeed = vp.maxSpeed / 2;
                    }
                }

                //bump logic
                if ((pos - targetPoint).sqrMagnitude < 600 + 1000 * (targetBody != null ? targetBody.velocity.magnitude : 0) / 20 || (pos - target.position).sqrMagnitude < 600 + 1000 * (targetBody != null ? targetBody.velocity.magnitude : 0) / 20)
                {
                    // The car stops and marks the hero car as near only when it lies within about
                    // 18 degrees of straight ahead of the target (dot above 0.95); from any other
                    // side it keeps driving.
                    if (Vector3.Dot(target.root.forward, (pos - target.position).normalized) > 0.95f)
                    {
                        vp.targetSpeed = 0;
                        vp.heroCarNearBy = true;
                    }
                    else
                    {
                        vp.heroCarNearBy = false;
                    }

                    // Squared distance to the target, stored only while inside the bump zone.
                    prevDistance = (pos - target.position).sqrMagnitude;
                }
                else
                {
                    vp.heroCarNearBy = false;
                }
            }
            else
            {

                // No bump check runs in waypoint mode, so the near flag is cleared.
                vp.heroCarNearBy = false;

                // Setting the target to the next waypoint
                if ((Mathf.Abs(pos.x - targetPoint.x) + Mathf.Abs(pos.z - targetPoint.z)) < 5.0f)
                {

                    // targetSET is set after the call, so the first call after losing sight still
                    // sees false and takes the nearest-waypoint shortcut.
                    getNextTargetPoint();
                    targetSET = true;
                    nextTargetVisibleStatus = true;

                }
                else
                {
                    // A waypoint point that is out of sight from the car is replaced as well.
                    if (counterToCheckheroCarStatus % 10 == 0)
                    {
                        nextTargetVisibleStatus = !Physics.Linecast(pos, targetPoint, viewBlockMask);
                    }

                    if (nextTargetVisibleStatus == false)
                    {


                        getNextTargetPoint();
                        targetSET = true;
                        nextTargetVisibleStatus = true;
                    }
                }

                if (vp.STOP_ACCELERATION == false && vp.startCounter <= 0)
                {
                    // Find the vector to the target
                    Vector3 rotVectorToTarget = targetPoint - pos;
					rotVectorToTarget.y = 0.0f;
                    
                    // The extra 0.01 lets the car keep turning toward a waypoint even at zero
                    // speed.
                    tr.rotation = Quaternion.Slerp(tr.rotation, Quaternion.LookRotation(rotVectorToTarget.normalized * Time.deltaTime, GlobalControl.worldUpDir), Time.deltaTime * 5.0f * (vp.currentSpeed / vp.maxSpeed + 0.01f));

                    lookDot = Vector3.Dot(rotVectorToTarget.normalized, tr.forward);
                    if (lookDot < 0)
                    {
                        lookDot = lookDot * (-1);
                    }

                    if (lookDot < 0.9f)
                    {
                        vp.targetSpeed = vp.maxSpeed / 2;
                    }
                }
            }

            // The chase point is published for the collision and trigger handlers, which use it to
            // choose a turn direction.
            vp.targetPointChase = targetPoint;
            // While acceleration is blocked, startCounter is held at 20. After release it counts
            // down once per update to 0, so steering resumes 20 updates later.
            if (vp.STOP_ACCELERATION == true)
            {
                vp.startCounter = 20;

                if (vp.startCounter > 20)
                {
                    vp.startCounter = 20;
                }
            }
            else
            {
                vp.startCounter--;

                if (vp.startCounter < 0)
                {
                    vp.startCounter = 0;
                }
            }

            // Handle Waypoints
            if (targetIsWaypoint)
            {
                // Switch to next waypoint when close
                if ((pos - target.position).sqrMagnitude <= targetWaypoint.radius * targetWaypoint.radius)
                {
                    target = targetWaypoint.nextPoint.transform;
                    targetWaypoint = targetWaypoint.nextPoint;
                    prevSpeed = speed;
                    speed = Mathf.Clamp01(targetWaypoint.speed * initialSpeed);
                    brakeTime = prevSpeed / speed;

                    if (brakeTime <= 1)
                        brakeTime = 0;
                }
            }
            else
            {
                speed = initialSpeed;
            }
            // steerDot is positive when the aim point lies to the car's right. The second argument
            // to F.PowNatural is 1 when the car is farther than the square root of 20, about 4.5
            // units, from the target and 2 when closer; the result's magnitude is kept and its
            // sign is taken from steerDot.
            steerDot = Vector3.Dot(tr.right, (targetPoint - pos).normalized);
            float newSteer = F.PowNatural(steerDot, ((pos - target.position).sqrMagnitude > 20 ? 1 : 2));
            if (newSteer < 0f)
            {
                newSteer *= -1;
            }
            vp.steer = newSteer * Mathf.Sign(steerDot);
        }
    }
    bool targetSET;
    // Sets the reverse time
    IEnumerator ReverseReset()
    {
        reverseAttempts = 0;
        reverseTime = 0.0f;   // Used just to reset the reverse time incase the vehicle has just stopped
        stoppedTime = 0f;       // Reset stopped time
        yield return new WaitForFixedUpdate();
    }

    // Rotates the vehicle upright
    IEnumerator ResetRotation()
    {
        yield return new WaitForFixedUpdate();
        tr.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        tr.Translate(Vector3.up, Space.World);

        // Kill the velocities just incase
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Caches the Rigidbody on the target's root, used for velocity lead and the bump radius, and
    /// the target's waypoint component, and passes the target to the controller. A null target
    /// leaves the earlier cache in place.
    /// </summary>
    public void InitializeTarget()
    {
        if (target)
        {
            targetBody = target.root.GetComponent<Rigidbody>();
            targetWaypoint = target.GetComponent<VehicleWaypoint>();	// Get waypoint of the target, if it has one
            vp.target = target;
            if (targetWaypoint)
            {
                prevSpeed = targetWaypoint.speed;
            }
        }
    }

    /// <summary>
    /// Chooses the next waypoint aim point. The goal is the nearest of the ten waypoints around the
    /// target that has a clear line from it, and the start is the nearest of the ten around the car
    /// that the car can see; with none in sight the nearest is used. Right after losing the target
    /// (targetSET false) the car drives to the start if it is over 5 units away; otherwise it runs
    /// the search.
    /// </summary>
    public void getNextTargetPoint()
    {
        getNearestPointHPList(target.position);

        VehicleWaypoint front = (nearestPointHPList.Length > 0 ? nearestPointHPList[0] : null);

        Vector3 targetEval = target.position;
        int aa;
        for (aa = 0; aa < nearestPointHPList.Length && nearestPointHPList[aa] != null; aa++)
        {
            if (!Physics.Linecast(targetEval, nearestPointHPList[aa].position, viewBlockMask))
            {
                front = nearestPointHPList[aa];
                break;
            }
        }

        getNearestPointPPList(pos);

        VehicleWaypoint rear = (nearestPointPPList.Length > 0 ? nearestPointPPList[0] : null);
        for (int aa1 = 0; aa1 < nearestPointPPList.Length && nearestPointPPList[aa1] != null; aa1++)
        {
            if (!Physics.Linecast(pos, nearestPointPPList[aa1].position, viewBlockMask))
            {
                rear = nearestPointPPList[aa1];
                break;
            }
        }

        if (targetSET == false && (Mathf.Abs(pos.x - rear.position.x) + Mathf.Abs(pos.z - rear.position.z)) > 5)
        {
            targetPoint = rear.position;
        }
        else
        {
            // Every waypoint's costs and visited flag are reset, because the search leaves them
            // changed.
            for (int aa2 = 0; aa2 < AllWayPoints.allWPStatic.Length; aa2++)
            {
                AllWayPoints.allWPStatic[aa2].gCost = -1;
                AllWayPoints.allWPStatic[aa2].hCost = -1;
                AllWayPoints.allWPStatic[aa2].sorted = false;
            }

            // hCost 0 marks the goal; getShortestPath stops when it reaches a point with zero
            // hCost.
            front.hCost = 0;
            // The start costs nothing to reach; every other waypoint keeps gCost -1 until the
            // search reaches it.
            rear.gCost = 0;
            for (int aa3 = 0; aa3 < AllWayPoints.allWPStatic.Length; aa3++)
            {
                // hCost is the x plus z distance to the goal, which is 0 for the goal itself, so
                // the zero set above stays. Clearing parentPoint marks each waypoint as not yet
                // reached.
                AllWayPoints.allWPStatic[aa3].hCost = hCost(AllWayPoints.allWPStatic[aa3], front);
                AllWayPoints.allWPStatic[aa3].parentPoint = null;
            }

            // The search returns the start's chosen neighbour, so the car aims at the next hop
            // rather than the goal. It returns the start itself when the start is the goal or a
            // dead end.
            targetPoint = getShortestPath(rear, rear).position;
        }
    }

    /// <summary>
    /// Depth-first search that turns each waypoint's hCost into the estimated remaining cost
    /// through its best neighbour. It marks a as visited and returns a at the goal. Otherwise each
    /// neighbour gets a gCost through a: unreached ones take a as parent, and reached ones are
    /// re-parented when a is cheaper. It then picks the child of a with the lowest gCost + hCost,
    /// recursing into it if unvisited, which may raise its hCost, and repeats until the pick stops
    /// changing.
    /// </summary>
    public VehicleWaypoint getShortestPath(VehicleWaypoint a, VehicleWaypoint parent)
    {
        a.sorted = true;

        if (a.hCost == 0)
        {
            return a;
        }

        int ab;
        // surroundingPoints is read up to its first null entry.
        for (ab = 0; ab < a.surroundingPoints.Length; ab++)
        {
            if (a.surroundingPoints[ab] == null)
            {
                break;
            }

            if (a.surroundingPoints[ab].parentPoint == null && !a.surroundingPoints[ab].sorted)
            {
                a.surroundingPoints[ab].gCost = a.gCost + hCost(a, a.surroundingPoints[ab]);
                a.surroundingPoints[ab].parentPoint = a;
            }
            else if (a.parentPoint != a.surroundingPoints[ab] && a.surroundingPoints[ab].gCost > a.gCost + hCost(a, a.surroundingPoints[ab]))
            {
                a.surroundingPoints[ab].gCost = a.gCost + hCost(a, a.surroundingPoints[ab]);
                a.surroundingPoints[ab].parentPoint = a;
            }
        }

        VehicleWaypoint min = null;
        VehicleWaypoint min1 = null;

        do
        {
            for (int ab1 = 0; ab1 < a.surroundingPoints.Length; ab1++)
            {
                if (a.surroundingPoints[ab1] == null)
                {
                    break;
                }

                if (a != a.surroundingPoints[ab1].parentPoint)
                {
                    continue;
                }

                if (min == null)
                {
                    min = a.surroundingPoints[ab1];
                    min1 = a.surroundingPoints[ab1];
                }

                if (a.surroundingPoints[ab1].gCost + a.surroundingPoints[ab1].hCost < min.gCost + min.hCost)
                {
                    min = a.surroundingPoints[ab1];
                }
            }

            // With no child, a is a dead end: its hCost becomes 9999999 so its parent ranks it
            // last, and a itself is returned.
            if (min == null)
            {
                a.hCost = 9999999;
                return a;
            }

            if (!min.sorted)
            {
                getShortestPath(min, a);
            }

            min1 = min;
            for (int ab2 = 0; ab2 < a.surroundingPoints.Length; ab2++)
            {
                if (a.surroundingPoints[ab2] == null)
                {
                    break;
                }

                if (a != a.surroundingPoints[ab2].parentPoint)
                {
                    continue;
                }

                if (a.surroundingPoints[ab2].gCost + a.surroundingPoints[ab2].hCost < min1.gCost + min1.hCost)
                {
                    min1 = a.surroundingPoints[ab2];
                }
            }
        } while (min != min1);

        // a's remaining cost becomes the edge to the chosen child plus that child's remaining
        // cost, and the child is the step returned.
        a.hCost = hCost(a, min1) + min1.hCost;
        return min1;
    }

    /// <summary>
    /// Manhattan distance in the ground plane, ignoring height, used as both edge cost and goal
    /// estimate; e.g. (0,0,0) to (3,5,4) gives 3 + 4 = 7.
    /// </summary>
    public static float hCost(VehicleWaypoint a, VehicleWaypoint b)
    {
        return (Mathf.Abs(a.position.x - b.position.x) + Mathf.Abs(a.position.z - b.position.z));
    }

    /// <summary>
    /// Linear scan for the waypoint with the smallest x plus z distance to position; ties keep the
    /// earlier one, and an empty array gives null.
    /// </summary>
    public VehicleWaypoint getNearestPoint(Vector3 position)
    {
        float distance = 0.0f;
        VehicleWaypoint wayPoint = null;
        for (int aa = 0; aa < AllWayPoints.allWPStatic.Length; aa++)
        {
            if (aa == 0)
            {
                wayPoint = AllWayPoints.allWPStatic[aa];
                distance = Mathf.Abs(position.x - AllWayPoints.allWPStatic[aa].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[aa].position.z);
            }
            else if (distance > Mathf.Abs(position.x - AllWayPoints.allWPStatic[aa].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[aa].position.z))
            {
                wayPoint = AllWayPoints.allWPStatic[aa];
                distance = Mathf.Abs(position.x - AllWayPoints.allWPStatic[aa].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[aa].position.z);
            }
        }

        return wayPoint;
    }

    /// <summary>
    /// Insertion sort keeping the ten waypoints nearest to position by x plus z distance. With fewer
    /// than ten waypoints, trailing slots keep their old entries.
    /// </summary>
    public void getNearestPointHPList(Vector3 position)
    {
        int aa;
        for (aa = 0; aa < distance.Length; aa++)
        {
            // Clearing to 9999999 lets the first ten waypoints scanned fill the list.
            distance[aa] = 9999999;
        }

        int disLength = 10;
        for (int i = 0; i < AllWayPoints.allWPStatic.Length; i++)
        {
            float pointDistance = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].position.z);
            // Only a waypoint closer than the current tenth entry gets in.
            if (distance[disLength - 1] > pointDistance)
            {
                int insertIndex = disLength - 1;
                // Scanning down to index 0 leaves insertIndex at the first slot with a larger
                // distance, so equal distances go after existing entries. Example: distances 2, 5,
                // 9 and a new 5 gives index 2.
                for (int j = disLength - 2; j >= 0; j--)
                {
                    if (distance[j] > pointDistance)
                    {
                        insertIndex = j;
                    }
                }

                // Entries from insertIndex onward shift back one slot, and the tenth is dropped.
                for (int j = disLength - 1; j > insertIndex; j--)
                {
                    nearestPointHPList[j] = nearestPointHPList[j - 1];
                    distance[j] = distance[j - 1];
                }

                nearestPointHPList[insertIndex] = AllWayPoints.allWPStatic[i];
                distance[insertIndex] = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].position.z);
            }
        }
    }

    /// <summary>
    /// Same ten-nearest insertion as getNearestPointHPList, for the car's own position, filling
    /// nearestPointPPList.
    /// </summary>
    public void getNearestPointPPList(Vector3 position)
    {
        int aa;
        for (aa = 0; aa < distance.Length; aa++)
        {
            distance[aa] = 9999999;
        }

        int disLength = 10;
        for (int i = 0; i < AllWayPoints.allWPStatic.Length; i++)
        {
            float pointDistance = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].position.z);
            if (distance[disLength - 1] > pointDistance)
            {
                int insertIndex = disLength - 1;
                for (int j = disLength - 2; j >= 0; j--)
                {
                    if (distance[j] > pointDistance)
                    {
                        insertIndex = j;
                    }
                }

                for (int j = disLength - 1; j > insertIndex; j--)
                {
                    nearestPointPPList[j] = nearestPointPPList[j - 1];
                    distance[j] = distance[j - 1];
                }

                nearestPointPPList[insertIndex] = AllWayPoints.allWPStatic[i];
                distance[insertIndex] = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].position.z);
            }
        }
    }
}
