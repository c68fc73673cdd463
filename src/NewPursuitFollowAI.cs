/*
 * Steers a police pursuit car over a waypoint graph by setting targetSpeed and targetPointChase on
 * its PoliceCarController every frame. Without a checkpoint trigger on the controller it runs a
 * route. Each step of targetsWayPointPath draws a random target, getNextTargetPoint plans a chain
 * of waypoints to it with a best-first search that writes costs and parent and child links onto
 * the shared waypoint objects, and Update walks that chain through childPoint, ending the game
 * once the last step's target is reached. With a checkpoint trigger it wanders endlessly to random
 * neighbouring waypoints that are not among the last two targets, and ResetCar respawns the car
 * further along when the controller asks. A blocked view of the current waypoint makes it replan
 * from the nearest waypoint in either mode, and a poor heading lowers the speed.
 */
using UnityEngine;
using System.Collections;

public class NewPursuitFollowAI : MonoBehaviour {
	
	[Tooltip ("Percentage of maximum speed to drive at")]
	[Range (0f, 1f)]
	public float speed = 1.0f;						// Speed to drive at (percentage of maximum)
	[Tooltip ("Time limit in seconds which the vehicle is stuck before attempting to reverse")]
    public float stopTimeReverse = 1.0f;			// Time limit before reversing (seconds vehicle is stuck)
	[Tooltip ("Duration in seconds the vehicle will reverse after getting stuck")]
	public float reverseAttemptTime = 1.0f;			// Duration of reversing (seconds)
	[Tooltip ("How many times the vehicle will attempt reversing before resetting, -1 = no reset")]
	public int resetReverseCount = 1;			// How many times vehicle will reverse before resetting (-1 = no reset)
	[Tooltip ("Seconds a vehicle will be rolled over before resetting, -1 = no reset")]
	public float rollResetTime = 3.0f;				// Seconds vehicle is rolled over before resetting (-1 = no reset)
	
	private Transform tr;
	private Rigidbody rb;
	private PoliceCarController vp;					// Link to the vehicle's PoliceCarController script
	
	public VehicleWaypoint target;						// The target the AI is trying to reach
	private VehicleWaypoint targetPrev;					// The AI's target for the previous update
	/// <summary>
	/// The newest previous target sits in Prev1 and the one before it in Prev2. A neighbour equal
	/// to either is skipped when the endless walk picks its next waypoint, so the car does not turn
	/// straight back.
	/// </summary>
	private VehicleWaypoint endlessTargetPrev1, endlessTargetPrev2;					// The AI's previous targets in endless mode
	private Rigidbody targetBody;						// If target is moving, need its Rigidbody for its velocity
	/// <summary>
	/// In route mode this is the waypoint being driven to on the chain planned toward target, and
	/// null makes the next frame replan. In endless mode it is normally the same object as target.
	/// </summary>
	public VehicleWaypoint targetPoint;					// Next waypoint

	private bool targetVisible;
	private bool targetIsWaypoint;					
	VehicleWaypoint targetWaypoint;
	/// <summary>
	/// Ordered route steps. Each step's pointOptions holds candidate targets, and one is drawn at
	/// random when the step is taken.
	/// </summary>
	public pursuitSetOfWayPoints[] targetsWayPointPath;
	/// <summary>
	/// Index of the next step of targetsWayPointPath to draw from. Once it equals the array length,
	/// arriving at the current target ends the game.
	/// </summary>
	private int targetWaypointReachedIndex;
	// Data from target's VehicleWaypoint script
	public float followDistance;
    /// <summary>
    /// Static, so it is shared by every pursuit car and reset to zero by each instance's Start.
    /// ResetCar increments it and uses it to scale the money reward.
    /// </summary>
    public static int noOfPursuitCarDestroyed;
    private bool close;
	/// <summary>
	/// Copy of speed taken in Start and written back into speed at the end of every update that has
	/// a target.
	/// </summary>
	private float initialSpeed;
	private float prevSpeed;
	private float brakeTime;
	
    private bool targetSET = false;

    /// <summary>
    /// Checked with a Linecast from the car to targetPoint; a hit triggers replanning from the
    /// nearest waypoint.
    /// </summary>
    [Tooltip ("Mask for which objects can block the view of the target")]
	public LayerMask viewBlockMask;
	
	// Various variables used in calculations:
	Vector3 dirToTarget;
	float lookDot;
	float steerDot;
	float stoppedTime;
	float reverseTime;
	int reverseAttempts;
	float rolledOverTime;

    
    int justLiketat = 0;
   

	
	/// <summary>
	/// Caches the transform, Rigidbody and PoliceCarController of this GameObject, which Update
	/// then uses directly, so the controller must sit on the same object. InitializeTarget runs for
	/// a target set beforehand, and then route mode may replace that target.
	/// </summary>
	void Start() 
	{
		tr = transform;
		rb = GetComponent<Rigidbody>();
		vp = GetComponent<PoliceCarController>();
		
		initialSpeed = speed;

        noOfPursuitCarDestroyed = 0;

        // Get initial values from target's VehicleWaypoint script:
        InitializeTarget ();
        if (vp.ckPtTriggerPursuit == null)
        {
            // Route mode only: picks the first target from the current step of the path and moves
            // on to the next step, as arriving at a target does. The Length >= index + 1 test is
            // the bounds check that keeps the index inside targetsWayPointPath.
            if (targetsWayPointPath.Length >= (targetWaypointReachedIndex + 1) && targetsWayPointPath[targetWaypointReachedIndex].pointOptions.Length > 0)
            {

               
                // Random.Range with int arguments excludes the upper bound, so passing Length lets
                // any option be picked; with a single option the call is Range(0, 1), which
                // returns 0.
                target = targetsWayPointPath[targetWaypointReachedIndex].pointOptions[Random.Range(0, targetsWayPointPath[targetWaypointReachedIndex].pointOptions.Length)];
                targetWaypointReachedIndex++;
            }
        }
	}
	
	
	void Update() 
	{
       
        // Nothing is steered while the game is paused with a time scale of zero, or while
        // Game.gameState is not Running.
        if (Time.timeScale == 0)
            return;

        if (Game.gameState != GameState.Running)
            return;
      
        // A checkpoint trigger on the controller selects endless mode.
        if (vp.ckPtTriggerPursuit != null)
        {
            // The first endless frame seeds target, targetPoint and both history slots with the
            // waypoint at index 10 of AllWayPoints.allWPStatic, so that array needs at least
            // eleven entries.
            if (target == null)
            {
               
                target = AllWayPoints.allWPStatic[10];
                endlessTargetPrev2 = target;
                endlessTargetPrev1 = target;
                targetPoint = target;

            }
            // ResetCar reads target, so it runs after the seeding above. Clearing the flag makes
            // each request cause exactly one reset.
            if (vp.resetCar == true)
            {
                ResetCar();
                vp.resetCar = false;
            }
           
            // Keeps the checkpoint trigger's transform on the car's position every frame.
            vp.ckPtTriggerPursuit.transform.position = vp.transform.position;
        } 
        
		
		if(target)	// Target must exist
		{	
			// Get data from target's VehicleWaypoint script if it's changed:
			if(target != targetPrev)
				InitializeTarget ();
			
			// Remembering the target lets InitializeTarget run only on frames where target has
			// changed.
			targetPrev = target;

			// Is the target visible (in view and not blocked)?
			targetIsWaypoint = false;
            targetVisible = false;
            // Each frame starts from full speed, which the heading check below may lower. A
            // positive pursuitCarSpeedIncreaseCounter, or STOP_ACCELERATION, leaves targetSpeed as
            // the controller last had it.
            if (!vp.STOP_ACCELERATION && vp.pursuitCarSpeedIncreaseCounter <= 0)
            {
                vp.targetSpeed = vp.maxSpeed;
            }
			if(targetVisible || targetIsWaypoint)
			{
				targetPoint = target;
                targetSET = false;
				
				Vector3 dirToTarget;

                if (!vp.STOP_ACCELERATION && vp.startCounter <= 0)
                {
                   
                  


                    dirToTarget = targetPoint.transform.position - tr.position;
                    dirToTarget.y = 0.0f;		// Only interested in difference around the y-axis

                    tr.rotation = Quaternion.Slerp(tr.rotation, Quaternion.LookRotation(dirToTarget.normalized * Time.deltaTime, GlobalControl.worldUpDir), Time.deltaTime * 5f * (vp.currentSpeed / vp.maxSpeed));
                    // The dot product is below 0.9 when the heading is off by more than about 26
                    // degrees, including a target behind. The car then slows to a fifth of
                    // maxSpeed so it can make the turn.
                    if (Vector3.Dot(dirToTarget.normalized, tr.forward) < 0.9f && vp.pursuitCarSpeedIncreaseCounter <= 0)
                    {
                        vp.targetSpeed = vp.maxSpeed / 5.0f;
                    }

                }
				
				// Enough? Find next target/waypoint?

                if (Mathf.Abs(tr.position.x - target.transform.position.x) + Mathf.Abs(tr.position.z - target.transform.position.z) < 3)
                {
                    if (targetsWayPointPath.Length >= (targetWaypointReachedIndex + 1))
                    {
                        if (targetsWayPointPath[targetWaypointReachedIndex].pointOptions.Length > 0)
                        {      
                        target = targetsWayPointPath[targetWaypointReachedIndex].pointOptions[Random.Range(0, targetsWayPointPath[targetWaypointReachedIndex].pointOptions.Length)];
                        }
                        targetPoint = null;
                        targetWaypointReachedIndex++;
                    }
                    else
                    {
                        GameVariables.gameOverTextIndex = 2;
                        GameManager.instance.GameOver(true);
                    }
                }

			}
            else
            {

                
                    // With no waypoint to drive to, route mode plans a new chain toward target,
                    // and endless mode draws the next neighbour of target.
                    if (targetPoint == null)
                    {
                        if (vp.ckPtTriggerPursuit == null)
                        {

                            getNextTargetPoint();
                        }
                        else
                        {
                            
                            // Draws a neighbour at random and keeps it unless it is one of the
                            // last two targets. Otherwise it scans in order, defaulting to element
                            // 0 and taking the first neighbour that is not recent. Example:
                            // neighbours [A, B, C] with A as endlessTargetPrev1 and a draw of 0
                            // give B. If all three are recent, A is used. target needs at least
                            // one surrounding point.
                            int j = Random.Range(0, target.surroundingPoints.Length);
                            if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                            {
                                targetPoint = target.surroundingPoints[j];

                               
                            }
                            else
                            {
                                for (j = 0; j < target.surroundingPoints.Length; j++)
                                {
                                    if (j == 0)
                                    {
                                        targetPoint = target.surroundingPoints[0];
                                    }
                                    if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                                    {
                                        targetPoint = target.surroundingPoints[j];
                                        break;
                                    }
                                }


                                
                            }

                            // The history shifts before target moves on, so the waypoint just left
                            // becomes the newest entry to avoid.
                            endlessTargetPrev2 = endlessTargetPrev1;
                            endlessTargetPrev1 = target;

                            target = targetPoint;
                        }
                     
                    }
                    // If planning or the neighbour choice gives no waypoint, the car is told to
                    // stop. The rest of the frame is skipped, including the startCounter update
                    // and the speed reset.
                    if (targetPoint == null)
                    {
                    
                    vp.targetSpeed = 0;
                        return;
                }
					
				
				// Enough? Find next target/waypoint?

                if (Mathf.Abs(tr.position.x - targetPoint.transform.position.x) + Mathf.Abs(tr.position.z - targetPoint.transform.position.z) < 8)
                {
                    // Arrival means an x-z Manhattan distance below 8; for example, a car at x 0,
                    // z 0 and a point at x 5, z 2 are 7 apart and count as arrived. When
                    // targetPoint is the target itself, the route takes its next step or the
                    // endless walk picks a new neighbour. Otherwise the car moves one waypoint
                    // along.
                    if (target == targetPoint)
                    {
                        if (vp.ckPtTriggerPursuit == null)
                        {
                            // Takes the next step as Start does. A step with no options leaves
                            // target unchanged but still counts as passed. Nulling targetPoint
                            // makes the next frame plan a fresh chain.
                            if (targetsWayPointPath.Length >= (targetWaypointReachedIndex + 1))
                            {
                                if (targetsWayPointPath[targetWaypointReachedIndex].pointOptions.Length > 0)
                                {
                                    target = targetsWayPointPath[targetWaypointReachedIndex].pointOptions[Random.Range(0, targetsWayPointPath[targetWaypointReachedIndex].pointOptions.Length)];
                                }
                                targetPoint = null;
                                targetWaypointReachedIndex++;
                            }
                            else
                            {
                                // Every step has been used and the final target is reached, so the
                                // game ends with text index 2.
                                GameVariables.gameOverTextIndex = 2;
                                GameManager.instance.GameOver(true);
                            }
                        }
                        else
                        {
                            
                            // Uses the same neighbour choice and history shift as when targetPoint
                            // was null, so target and targetPoint become the same waypoint again.
                            int j = Random.Range(0, target.surroundingPoints.Length);
                            if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                            {
                                targetPoint = target.surroundingPoints[j];
                                
                           
                            }
                            else
                            {
                                for (j = 0; j < target.surroundingPoints.Length; j++)
                                {
                                    if (j == 0)
                                    {
                                        targetPoint = target.surroundingPoints[0];
                                    }
                                    if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                                    {
                                        targetPoint = target.surroundingPoints[j];
                                        break;
                                    }
                                }


                              
                            }

                            endlessTargetPrev2 = endlessTargetPrev1;
                            endlessTargetPrev1 = target;
                            target = targetPoint;

                        }
                    }
                    else
                    {
                        if (vp.ckPtTriggerPursuit == null)
                        {

                            // Route mode walks the path that getShortestPath linked through
                            // childPoint. A null childPoint stops the car just below.
                            targetPoint = targetPoint.childPoint;
                        }
                        else
                        {
                            
                            // In endless mode, a targetPoint that differs from target also leads
                            // to drawing the next neighbour of the current target instead of
                            // following childPoint.
                            int j = Random.Range(0, target.surroundingPoints.Length);
                            if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                            {
                                targetPoint = target.surroundingPoints[j];
                              
                            }
                            else
                            {
                                for (j = 0; j < target.surroundingPoints.Length; j++)
                                {
                                    if (j == 0)
                                    {
                                        targetPoint = target.surroundingPoints[0];
                                    }
                                    if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                                    {
                                        targetPoint = target.surroundingPoints[j];
                                        break;
                                    }
                                }


                                
                            }

                            endlessTargetPrev2 = endlessTargetPrev1;
                            endlessTargetPrev1 = target;
                            target = targetPoint;
                        }
                        // Reaching the end of a chain, or finding no neighbour, stops the car for
                        // this frame.
                        if (targetPoint == null)
                        {
                            vp.targetSpeed = 0;
                            return;
                        }
                        targetSET = true;

                    }
                    
                }
                else
                {
                    {
                        // While the straight line from the car to targetPoint hits anything in
                        // viewBlockMask, the path toward target is replanned from the nearest
                        // waypoint on every frame, in either mode. Each replan resets the search
                        // fields on all waypoints.
                        if (Physics.Linecast(tr.position, targetPoint.transform.position, viewBlockMask))
                        {
                            getNextTargetPoint();
                          
                           

                            targetSET = true;
                        }
                    }
                }
                if (targetPoint != null)
                {
                    // Heading checks wait until STOP_ACCELERATION is off and startCounter has
                    // counted down to zero.
                    if (!vp.STOP_ACCELERATION && vp.startCounter <= 0)
                    {
                        Vector3 dirToTarget;
                       
                 
                        dirToTarget = targetPoint.transform.position - tr.position;
                        dirToTarget.y = 0.0f;		// Only interested in difference around the y-axis
                        // Uses a tighter 0.95 threshold than the direct branch, about 18 degrees;
                        // a poorly aligned car, or one whose point lies behind it, drops to half of
                        // maxSpeed. The speed boost counter overrides this.
                        if (Vector3.Dot(dirToTarget.normalized, tr.forward) < 0.95f && vp.pursuitCarSpeedIncreaseCounter <= 0)
                        {
                            vp.targetSpeed = vp.maxSpeed / 2.0f;
                        }

                    }
                }
				

                
			}

            // Hands the current waypoint's position to the controller on every frame that one
            // exists.
            if (targetPoint != null)
            {
                vp.targetPointChase = targetPoint.transform.position;
            }
			
			
			// startCounter is held at 20 while acceleration is stopped and then drops by one per
			// frame down to 0. The heading checks therefore resume about 20 frames after
			// STOP_ACCELERATION clears.
			if(vp.STOP_ACCELERATION == true)
			{
				vp.startCounter = 20;
				if(vp.startCounter > 20)
					vp.startCounter = 20;
			}
			else
			{
				vp.startCounter--;
				if(vp.startCounter < 0)
					vp.startCounter = 0;
			}

			
			speed = initialSpeed;
		}
	}

    IEnumerator ReverseReset()
    {

        reverseAttempts = 0;
        reverseTime = 0.0f;
        stoppedTime = 0.0f;
        yield return new WaitForFixedUpdate();

        if(Mathf.Abs(tr.position.x - targetPoint.transform.position.x)+ Mathf.Abs(tr.position.z - targetPoint.transform.position.z) > 50)
        {
           
        }
    }

    IEnumerator ResetRotation()
    {
        yield return new WaitForFixedUpdate();
        tr.eulerAngles = new Vector3(0,base.transform.eulerAngles.y, 0);
        tr.Translate(Vector3.up);
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;

    }

    /// <summary>
    /// Stores the speed value of the target waypoint in prevSpeed. Start calls it once, and Update
    /// calls it whenever target changes. Nothing happens when target is null.
    /// </summary>
    public void InitializeTarget()
	{
		if(target)
		{
			// Get speed limit from the target's VehicleWaypoint script:
			targetWaypoint = target.GetComponent<VehicleWaypoint>();
			if(targetWaypoint)
			{
				prevSpeed = targetWaypoint.speed;
			}
		}
	}

    /// <summary>
    /// Plans from the waypoint nearest the car to target and stores in targetPoint the first
    /// waypoint after that start, or the start itself when it is the goal or has no usable
    /// neighbour. The rest of the chain follows through childPoint. The search fields live on the
    /// shared static waypoint array, so each plan overwrites the links of any earlier plan,
    /// including another car's.
    /// </summary>
    public void getNextTargetPoint()
    {
        VehicleWaypoint t = target;
        VehicleWaypoint nearPointObj = getNearestPoint(tr.position);
        for (int i = 0; i < AllWayPoints.allWPStatic.Length; i++)
        {
            AllWayPoints.allWPStatic[i].gCost = -1;
            AllWayPoints.allWPStatic[i].hCost = -1;
            AllWayPoints.allWPStatic[i].sorted = false;

        }

        // These seeds mark the goal and the start. The loop below recomputes every hCost as the
        // x-z distance to target, which is again 0 for the target.
        t.hCost = 0;
        nearPointObj.gCost = 0;


        for (int i = 0; i < AllWayPoints.allWPStatic.Length; i++)
        {
            AllWayPoints.allWPStatic[i].hCost = hCost(AllWayPoints.allWPStatic[i], t);

            // Clearing the parent and child links, together with sorted above, leaves every
            // waypoint unvisited for getShortestPath.
            AllWayPoints.allWPStatic[i].parentPoint = null;
            AllWayPoints.allWPStatic[i].childPoint = null;

        }

        // The start is passed as its own parent.
        targetPoint = getShortestPath(nearPointObj, nearPointObj);
        
    }



    /// <summary>
    /// Depth-first, best-first search from a toward a waypoint whose hCost is 0. Neighbours get a
    /// gCost of a's gCost plus their x-z distance, and they become a's children when unvisited or
    /// when this route is cheaper. The child with the lowest gCost plus hCost is explored
    /// recursively. Each finished call replaces a.hCost with the cost through its chosen child.
    /// Returns that child, linked as a.childPoint, or a itself at the goal or a dead end.
    /// </summary>
    public VehicleWaypoint getShortestPath(VehicleWaypoint a, VehicleWaypoint parent)
    {
        a.sorted = true;
        // Any waypoint at the target's x and z has hCost 0 and ends the search.
        if (a.hCost == 0)
        {
            return a;
        }


        int h;
        // surroundingPoints is treated as ending at its first null entry.
        for (h = 0; h < a.surroundingPoints.Length; h++)
        {
            if (a.surroundingPoints[h] == null)
                break;
            // Unvisited neighbours with no parent are adopted. Others are re-parented only when
            // the route through a is cheaper and they are not a's own parent, so a never becomes a
            // child of its own child. Example: a with gCost 10 and a neighbour 6 away gives that
            // neighbour a gCost of 16.
            if (a.surroundingPoints[h].parentPoint == null && a.surroundingPoints[h].sorted == false)
            {
                a.surroundingPoints[h].gCost = a.gCost + hCost(a, a.surroundingPoints[h]);
                a.surroundingPoints[h].parentPoint = a;
            }
            else
            {

                if (a.parentPoint != a.surroundingPoints[h] && (a.surroundingPoints[h].gCost > a.gCost + hCost(a, a.surroundingPoints[h])))
                {
                    a.surroundingPoints[h].gCost = a.gCost + hCost(a, a.surroundingPoints[h]);
                    a.surroundingPoints[h].parentPoint = a;
                }
            }
        }

        VehicleWaypoint minpoint = null;
        VehicleWaypoint referenceMin = null;
        // Repeats until the best child stays best after it has been explored. Example: children P
        // (g 10, h 5) and Q (g 4, h 20); P is tried first. If P is a dead end its hCost becomes
        // 9999999, Q's 24 now wins, and the loop explores Q.
        do
        {
            for (int i = 0; i < a.surroundingPoints.Length; i++)
            {
                if (a.surroundingPoints[i] == null)
                    break;
                // Only neighbours whose parent is still a count; a neighbour re-parented during a
                // deeper call is no longer a's child.
                if (a != a.surroundingPoints[i].parentPoint)
                    continue;
                if (minpoint == null)
                {
                    minpoint = a.surroundingPoints[i];
                    referenceMin = a.surroundingPoints[i];
                }

                // The strict less-than keeps the earlier neighbour on ties.
                if (a.surroundingPoints[i].gCost + a.surroundingPoints[i].hCost < minpoint.gCost + minpoint.hCost)
                {
                    minpoint = a.surroundingPoints[i];
                }

            }
            

            // With no child left, a is marked as a dead end with a very large hCost, so its caller
            // ranks it last, and a itself is returned.
            if (minpoint == null)
            {
                a.hCost = 9999999f;
                return a;
            }
            // Children already explored keep the hCost they got then and are not searched again.
            if (!minpoint.sorted)
            {
                getShortestPath(minpoint, a);
            }

            // Re-ranks the children using the costs updated by the recursive call.
            referenceMin = minpoint;
            for (int i = 0; i < a.surroundingPoints.Length; i++)
            {
                if (a.surroundingPoints[i] == null)
                    break;
                if (a != a.surroundingPoints[i].parentPoint)
                    continue;

                if (a.surroundingPoints[i].gCost + a.surroundingPoints[i].hCost < referenceMin.gCost + referenceMin.hCost)
                {
                    referenceMin = a.surroundingPoints[i];

                }
            }
        } while (minpoint != referenceMin);





        // a's remaining cost becomes the step to the chosen child plus that child's remaining
        // cost. This also sets the link that Update follows through childPoint.
        a.hCost = hCost(a, referenceMin) + referenceMin.hCost;
        a.childPoint = referenceMin;
        return referenceMin;

    }





    /// <summary>
    /// Manhattan distance over x and z, ignoring height. For example, points at (0, 0, 0) and (3,
    /// 5, -4) are 3 + 4 = 7 apart. It serves as both the step cost and the remaining-cost estimate.
    /// </summary>
    public static float hCost(VehicleWaypoint a, VehicleWaypoint b)
    {
        return (Mathf.Abs(a.transform.position.x - b.transform.position.x) + Mathf.Abs(a.transform.position.z - b.transform.position.z));
    }

    /// <summary>
    /// Scans linearly for the waypoint with the smallest x-z Manhattan distance to position. On
    /// ties the earlier entry wins because the comparison is strict. An empty array gives null.
    /// </summary>
    public VehicleWaypoint getNearestPoint(Vector3 position)
    {
        float minDistance = 0f;
        VehicleWaypoint nearPoint = null;

        for (int i = 0; i < AllWayPoints.allWPStatic.Length; i++)
        {
            // The first entry seeds the minimum.
            if (i == 0)
            {
                nearPoint = AllWayPoints.allWPStatic[i];
                minDistance = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].transform.position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].transform.position.z);
                
            }
            else
            {
                if (minDistance > (Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].transform.position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].transform.position.z)))
                {
                    nearPoint = AllWayPoints.allWPStatic[i];
                    minDistance = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].transform.position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].transform.position.z);
                }
            }

            

        }

        return nearPoint;
    }

    /// <summary>
    /// Returns up to ten waypoints nearest to position, sorted by rising x-z Manhattan distance, by
    /// insertion into a fixed-size list. Slots stay null when fewer than ten waypoints qualify, and
    /// waypoints at 9999999 or farther never enter.
    /// </summary>
    public VehicleWaypoint[] getNearestPointList(Vector3 position)
    {
        // Every slot starts at a large distance so that the first ten waypoints always fit.
        float[] minDistance = new float[] { 9999999f,9999999f,9999999f, 9999999f, 9999999f, 9999999f, 9999999f, 9999999f, 9999999f, 9999999f };
        int smallestArraySize = 10;
        VehicleWaypoint[] waypointsWithMinCost = new VehicleWaypoint[10];
        for (int i = 0; i < AllWayPoints.allWPStatic.Length; i++)
        {

            float distanceFinal = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].transform.position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].transform.position.z);
            // Only a waypoint closer than the current tenth entry is inserted.
            if (minDistance[smallestArraySize - 1] > distanceFinal)
            {
                int shiftStartIndex = smallestArraySize - 1;
                // Scanning downward leaves shiftStartIndex at the first slot whose distance is
                // larger. For example, distances [2, 5, 9, ...] and a new 4 give index 1. Equal
                // distances go after existing ones.
                for (int j = smallestArraySize - 2 ; j >= 0; j--)
                {
                    if (minDistance[j] > distanceFinal)
                    {
                        shiftStartIndex = j;
                    }
                }
                // Entries from that slot on move down one place, and the last one drops out.
                for (int j = smallestArraySize - 1; j > shiftStartIndex; j--)
                {
                    waypointsWithMinCost[j] = waypointsWithMinCost[j - 1];
                    minDistance[j] = minDistance[j - 1];
                }
                waypointsWithMinCost[shiftStartIndex] = AllWayPoints.allWPStatic[i];
                minDistance[shiftStartIndex] = Mathf.Abs(position.x - AllWayPoints.allWPStatic[i].transform.position.x) + Mathf.Abs(position.z - AllWayPoints.allWPStatic[i].transform.position.z);

            }

        }

        return waypointsWithMinCost;
    }

    /// <summary>
    /// Respawns an endless-mode car after its controller requests a reset. It advances the endless
    /// walk three times, places the car on the second new waypoint and heads it to the third. It
    /// then restores controller state, adds time and pays a reward. target and each waypoint chosen
    /// here need at least one surrounding point.
    /// </summary>
    void ResetCar()
    {
        // Counting first makes the reward below include this reset.
        noOfPursuitCarDestroyed++;

        // Uses the same neighbour choice and history shift as Update.
        int j = Random.Range(0, target.surroundingPoints.Length);
        if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
        {
            targetPoint = target.surroundingPoints[j];

        }
        else
        {
            for (j = 0; j < target.surroundingPoints.Length; j++)
            {
                if (j == 0)
                {
                    targetPoint = target.surroundingPoints[0];
                }
                if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                {
                    targetPoint = target.surroundingPoints[j];
                    break;
                }
            }



        }

        endlessTargetPrev2 = endlessTargetPrev1;
        endlessTargetPrev1 = target;

        target = targetPoint;

        j = Random.Range(0, target.surroundingPoints.Length);
        if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
        {
            targetPoint = target.surroundingPoints[j];

        }
        else
        {
            for (j = 0; j < target.surroundingPoints.Length; j++)
            {
                if (j == 0)
                {
                    targetPoint = target.surroundingPoints[0];
                }
                if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                {
                    targetPoint = target.surroundingPoints[j];
                    break;
                }
            }



        }

        endlessTargetPrev2 = endlessTargetPrev1;
        endlessTargetPrev1 = target;

        target = targetPoint;
        // The car's transform moves onto the second waypoint drawn. The third draw below becomes
        // target and targetPoint, so the car drives on from there.
        vp.transform.position = target.transform.position;

        j = Random.Range(0, target.surroundingPoints.Length);
        if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
        {
            targetPoint = target.surroundingPoints[j];


        }
        else
        {
            for (j = 0; j < target.surroundingPoints.Length; j++)
            {
                if (j == 0)
                {
                    targetPoint = target.surroundingPoints[0];
                }
                if (target.surroundingPoints[j] != endlessTargetPrev1 && target.surroundingPoints[j] != endlessTargetPrev2)
                {
                    targetPoint = target.surroundingPoints[j];
                    break;
                }
            }



        }

        endlessTargetPrev2 = endlessTargetPrev1;
        endlessTargetPrev1 = target;

        target = targetPoint;
        // Restores health, acceleration and the hit count and clears the stopped and exploded
        // flags. The slider is set afterwards, so it reads CurrentHealthRatio after health has
        // been restored.
        vp.healthPursuitCar = 2;
        vp.accleration = 0.5f;
        vp.hitCounter = 0;
        vp.STOP_ACCELERATION = false;
        vp.carExploded = false;
        GameTimer.instance.AddExtraTimePursuit();
        vp.healthSlider.value = vp.CurrentHealthRatio;

        // The reward is the reset count times the rounded current time. For example, the third
        // reset with currentTime 41.6 pays 3 times 42 = 126.
        ScoreVelrinorManager.instance.AddCheckpointMoney(noOfPursuitCarDestroyed * Mathf.RoundToInt(GameTimer.instance.currentTime));

    }

}
