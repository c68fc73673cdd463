/*
 * Holds the per-level setup: start and destination transforms, tutorial flag, time limits and
 * rewards, all shared through a static instance. Awake may move the start and first destination to
 * a random endless-mode pair before HeroCarSpawn reads them in its Start. Start points the
 * minimap's destination blip at the target. ComputePlayerRating fills the time and health that the
 * two getters return.
 */
using UnityEngine;

public class LevelProperty : MonoBehaviour 
{
	public static LevelProperty instance;
	float levelCompleteTime;
	float health;
	public float timeThreeStar = 35f;
	public float levelTime = 30f;

	[Range (0,1)]	
	public float carHealthComplete = 0.8f;
	public Transform carStartPosition;
	public Transform destinationTarget;
	public int[] money;
	
	public bool tutorialLevel;	
	internal bool isTutorialStepTriggered;
    
    // Endless mode positions    
    public Transform[] endlessStartPositions;
    public Transform[] endlessFirstTarget;    
    public bool multipleStartPoints;

	void Awake()
	{
		instance = this;
        if(multipleStartPoints)
        {
            // The int overload excludes the upper bound, so the index is valid for
            // endlessStartPositions. endlessFirstTarget must have an entry for each start, in the
            // same order.
            int startIndex = Random.Range(0, endlessStartPositions.Length);
            Vector3 positionForEndlessRace = endlessStartPositions[startIndex].position;
            Quaternion rotationOfObject = endlessStartPositions[startIndex].rotation;

            carStartPosition.position = positionForEndlessRace;      
            carStartPosition.rotation = rotationOfObject;

            Vector3 destination = endlessFirstTarget[startIndex].position;

            destinationTarget.position = destination;            
        }
	}

    void Start()
    {
        CreateFinalDestinationBlip();
    }
	
	internal int ComputePlayerRating()
	{
		// Elapsed time is the limit minus the remaining time, for example 30 - 4.567 = 25.433,
		// rounded to 25.43. A negative limit means the timer counts up, so its current value is
		// used directly.
		levelCompleteTime = GameTimer.instance.timeForLevel - GameTimer.instance.currentTime;
		
		if(GameTimer.instance.timeForLevel < 0)
            levelCompleteTime = GameTimer.instance.currentTime;

		levelCompleteTime = Mathf.Round(levelCompleteTime * 100f)/ 100f;

		health = DamageReceiver.instance.HealthDamageRatio;
		
		// 3 stars needs health ≥ carHealthComplete and a time under timeThreeStar. Meeting only
		// one of these gives 2 stars; meeting neither gives 1.
		if(health >= carHealthComplete && levelCompleteTime < timeThreeStar)
		{
			return 3;
		}
		else if((health >= carHealthComplete && levelCompleteTime >= timeThreeStar) || (health < carHealthComplete && levelCompleteTime < timeThreeStar))
		{
			return 2;
		}
		else
		{
			return 1;
		}
	} 
	
	/// <summary>
	/// Both getters return what the last ComputePlayerRating call cached, and 0 before any call.
	/// </summary>
	public float GetLevelCompleteTime
	{
		get {return levelCompleteTime;}
	}

	public float GetHealth
	{
		get {return health;}
	}

    public void CreateFinalDestinationBlip()
    {
        GameObject destinationGameObject = MiniMapScript.instance.transform.parent.Find("Blips/DestinationBlip").gameObject;
        Blip blip = destinationGameObject.GetComponent<Blip>();
        blip.SetTarget(destinationTarget); 
    }

    void OnDestroy()
	{
		instance = null;
	}
}
