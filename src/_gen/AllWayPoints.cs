// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class AllWayPoints : MonoBehaviour
{
        public static AllWayPoints instance;
        public static VehicleWaypoint[] allWPStatic;
        public Transform[] allWP;
}
