// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class VehicleWaypoint : MonoBehaviour
{
        public Vector3 position;
        public float radius;
        public float speed;
        public float gCost;
        public float hCost;
        public bool sorted;
        public VehicleWaypoint nextPoint;
        public VehicleWaypoint parentPoint;
        public VehicleWaypoint childPoint;
        public VehicleWaypoint[] surroundingPoints;
}
