using UnityEngine;

public class pursuitSetOfWayPoints : MonoBehaviour
{
    /// <summary>
    /// Candidate waypoints a pursuit route can choose from.
    /// </summary>
    public VehicleWaypoint[] pointOptions;
    // Use this for initialization
    void Start()
    {
    }
}
