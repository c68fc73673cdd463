// Stand-in for the vehicle-physics asset: VehicleWaypoint, a point of a waypoint path or graph.
// position is where the waypoint stands; the cost and link fields serve the scripts' path search.
using UnityEngine;

public class VehicleWaypoint : MonoBehaviour
{
	public VehicleWaypoint nextPoint;
	public float radius = 10f;
	public float speed = 1f;

	public float gCost;
	public float hCost;
	public bool sorted;
	public VehicleWaypoint parentPoint;
	public VehicleWaypoint childPoint;
	public VehicleWaypoint[] surroundingPoints;

	public Vector3 position {
		get { return transform.position; }
	}
}
