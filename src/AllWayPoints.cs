using UnityEngine;

/// <summary>
/// The waypoint graph of a map: its waypoints are the VehicleWaypoints under this object.
/// </summary>
public class AllWayPoints : MonoBehaviour {

	public static AllWayPoints instance;
	public static VehicleWaypoint[] allWPStatic;	//the graph's VehicleWaypoints, for the police path search

	public Transform[] allWP;						//the waypoints' transforms, for random checkpoints

	void Awake () {
		instance = this;
		allWPStatic = gameObject.GetComponentsInChildren<VehicleWaypoint>();
		allWP = new Transform[allWPStatic.Length];
		for(int i = 0; i < allWP.Length; i++)
		{
			allWP[i] = allWPStatic[i].transform;
		}
	}

	void OnDestroy () {
		if(instance == this)
		{
			instance = null;
			allWPStatic = null;
		}
	}
}
