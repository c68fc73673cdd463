using UnityEngine;
using System.Collections;

/// <summary>
/// The trigger is moved from point to point instead of having one collider per checkpoint; the
/// sphere is forced to be a trigger in Start.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
public class CheckpointTrigger : MonoBehaviour {
	
	/// <summary>
	/// typeInt holds the ordinal: 0 Onepoint, 1 Progressive, 2 Endless, 3 PointsThenPursuit,
	/// 4 EndlessPursuit.
	/// </summary>
	public enum CheckpointProperty
	{
		Onepoint,
		Progressive,
		Endless,
		PointsThenPursuit,
        EndlessPursuit
    }

    public CheckpointProperty type;   //assign the type
    public Transform flagPoints;      //10 check points for Progressive level.
    public Transform[] checkPointArray;
    private int currentPointIndex;  
    public int typeInt;               //get int value of type
	private Transform mParticle;      //Child object with particles	
	private Camera mainCamera;
	private Transform lastPoint;

	private float targetYAxis;          //Current target Y axis
	private float targetFOV = 60f;       //Current target FOV
	
	private void Start () {
		typeInt = (int)type;
			// Only Progressive keeps flagPoints; PointsThenPursuit also starts at index 0 below.
			// Both need checkPointArray to have at least one element or Start throws.
			if (typeInt != (int)CheckpointProperty.Progressive) {             //not progressive then
			flagPoints = null;              //nullity the flag points
		} else {                            //if progressive then
			currentPointIndex = 0; 
			transform.position = checkPointArray [currentPointIndex].position;  //assign 1st checkpoint position
		}
		if (typeInt ==(int)CheckpointProperty.PointsThenPursuit)
		{
			currentPointIndex = 0; 
			transform.position = checkPointArray [currentPointIndex].position;  //assign 1st checkpoint position
		}

		gameObject.GetComponent <Collider>().isTrigger = true;    //set trigger true
		// Assumes the particle object is the first child; with no children GetChild throws.
		mParticle = transform.GetChild (0);
		mainCamera = Camera.main;
	}
	
	private void Update () {		
		// EndlessPursuit never drives the camera zoom here, matching its early return in
		// OnTriggerEnter.
		if(Game.gameState==GameState.Running && typeInt !=(int)CheckpointProperty.EndlessPursuit)
		{
			// Eases toward the targets set by SlowTimeScale; at 60 fps each frame covers about 8%
			// of the remaining gap.
			mainCamera.fieldOfView = Mathf.Lerp (mainCamera.fieldOfView, targetFOV, Time.deltaTime*5f);			
			mainCamera.transform.localPosition = Vector3.Lerp (mainCamera.transform.localPosition, new Vector3 (0,targetYAxis,0), Time.deltaTime*5f);
		}
	}
	
	private void OnDrawGizmos()
	{
		if (typeInt == (int)CheckpointProperty.EndlessPursuit) {
			Gizmos.color = new Color32 (255,153,0,255);
		}
		Gizmos.DrawWireCube(transform.position, transform.localScale);
	}
	
	void OnTriggerEnter(Collider mCollider){                           //on check point certain type trigger
		if(Game.gameState==GameState.GameOver)
		{
			return;
		}
		if (typeInt == (int)CheckpointProperty.EndlessPursuit) {
						return;
				}				
				if (mCollider.gameObject.CompareTag ("GateTrigger")) {			// if the game object triggered "GateTrigger" tag
						if (typeInt == (int)CheckpointProperty.Onepoint) {                                     // if one point level
								GameTimer.instance.LevelCompleted ();          // enable Game complete
								mParticle.gameObject.SetActive (false);
						} else if (typeInt == (int)CheckpointProperty.Progressive) {                              // if the point is progressive
				
								// The chase is started for the point just reached, before the
								// index advances.
								if (currentPointIndex < checkPointArray.Length) {   // and if current checkpoint index is less then the number of check points
									EnableCopCars copCars = checkPointArray [currentPointIndex].GetComponent<EnableCopCars> ();  //store the checkpoint object havingthecopcar component in object
										if (copCars != null) {                                        //if found
												copCars.StartChase ();                               //enable chase
										}
								}
				
								currentPointIndex++;                                       //next checkpoint
				
				
								// No slow-motion on the last point, since the level ends there and
								// the time scale would be restored after completion.
								if(currentPointIndex != checkPointArray.Length)
									StartCoroutine(SlowTimeScale());
				
								if (currentPointIndex == checkPointArray.Length) {            // and if end of array
										GameTimer.instance.LevelCompleted ();                //Enable level complete
										mParticle.gameObject.SetActive (false);
										return;
								}
								transform.position = checkPointArray [currentPointIndex].position;      //else ssign checkpointposition to future transform
						} else if (typeInt == (int)CheckpointProperty.Endless) {			
									StartCoroutine(SlowTimeScale());
									ScoreVelrinorManager.instance.AddCheckpoint();
									GameTimer.instance.AddExtraTime();
									// Endless mode relocates this same trigger to a random
									// waypoint near the car's root.
									MoveToRandomWaypoint(mCollider.transform.root.position);

						} else {                                                      // if the type is not progressive
			
								 // Covers PointsThenPursuit: the chase is started on the point
								 // being moved to, except when that point is the final one, which
								 // is handled on the next hit.
								 if (currentPointIndex < checkPointArray.Length - 1) {        /// and if current checkpoint index is less then the number of check points
										currentPointIndex++;                           //next checkpoint		
										transform.position = checkPointArray [currentPointIndex].position;         //assign checkpointposition to future transform
				
										EnableCopCars copCars = checkPointArray [currentPointIndex].GetComponent<EnableCopCars> ();  //store the checkpoint object havingthecopcar component in object
										if (copCars != null && currentPointIndex != checkPointArray.Length - 1) {     //if found and if its not the final destination
												copCars.StartChase ();                    //enable chase
										}
				
										StartCoroutine(SlowTimeScale());
				
								} else if (currentPointIndex == checkPointArray.Length - 1) {				//if its the final destination
			
										EnableCopCars copCars = checkPointArray [currentPointIndex].GetComponent<EnableCopCars> ();       // get component
										if (copCars != null) {		
												copCars.StartChase ();             //chase on
										}

										// Needs an EnableCopCars with at least one police car on
										// the final point; otherwise this line throws, because the
										// null check above does not cover it.
										LevelProperty.instance.destinationTarget = copCars.policeCars[0].transform;  
										LevelProperty.instance.CreateFinalDestinationBlip();
										DestinationPointer.instance.target = LevelProperty.instance.destinationTarget;
										// Deactivating the trigger ends checkpoint handling; from
										// here the arrow follows the first police car.
										gameObject.SetActive (false);
								}
						}	
				    AudioManager.instance.checkpointSound.Play();                                    //play checkpoint sound	
				}
	}
			 	

	void MoveToRandomWaypoint(Vector3 carPos)
	{
		float start = StartRange;
		float end = EndRange;
		
		ArrayList wayPoints = new ArrayList();
		
		for(int i = 0; i < AllWayPoints.instance.allWP.Length; i++)
		{
			Vector3 waypointPos = AllWayPoints.instance.allWP[i].transform.position;
			float distance = Vector3.Distance(carPos, waypointPos);
			// Keeps waypoints in an open ring around the car, for example 50 to 225 units before
			// the third checkpoint.
			if(distance > start && distance < end)
			{
				wayPoints.Add(AllWayPoints.instance.allWP[i].transform);
			}	
		}
		
		// If no waypoint falls inside the ring, Count is 0 and the cast of wayPoints[0] throws.
		// The same point may be picked twice in a row; that case is only logged.
		int randomIndex = Random.Range(0, wayPoints.Count);
		Transform randomPoint = (Transform)wayPoints[randomIndex];
		if(randomPoint == lastPoint)
		{
			Debug.Log("lastPosition is same");
		}
		transform.position = randomPoint.position;
		lastPoint = randomPoint;
		wayPoints = null;
	}
	
	/// <summary>
	/// Inner radius of the ring grows with checkpoints collected: above 9 gives 250, above 2 gives
	/// 150, otherwise 50.
	/// </summary>
	float StartRange
	{
		get{
			if(ScoreVelrinorManager.instance.chkPointCount > 9)
				return 250;
			else if(ScoreVelrinorManager.instance.chkPointCount > 2)
				return 150;
			else
				return 50;
		}
	}
	/// <summary>
	/// Outer radius of the ring: above 9 gives 600, above 2 gives 350, otherwise 225.
	/// </summary>
	float EndRange
	{
		get{
			if(ScoreVelrinorManager.instance.chkPointCount > 9)
				return 600;
			else if(ScoreVelrinorManager.instance.chkPointCount > 2)
				return 350;
			else
				return 225;
		}
	}
	/// <summary>
	/// Half-speed slow motion with a zoom-in, then a zoom-out to 65 FOV, wider than the 60 start.
	/// WaitForSeconds runs on scaled time, so the real pause is about 0.5 s when timeScaleInGame is
	/// 1.
	/// </summary>
	IEnumerator SlowTimeScale()
	{
		targetYAxis = -2f; //the target camera Y position to move to
		targetFOV = 55f;                //the target FOV to to move to
		Time.timeScale = Game.timeScaleInGame / 2;          //decrease the time slower
		yield return new WaitForSeconds (0.25f);           //wait for 0.25 seconds
		Time.timeScale = Game.timeScaleInGame;             //and back to normal
		targetFOV = 65f;             //the target FOV to to move to
		targetYAxis = 0f;          //the target camera Y position to move to
	}
}
