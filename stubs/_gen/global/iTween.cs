// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class iTween : MonoBehaviour
{
        public static void PunchScale(GameObject target, Vector3 amount, float time) { }
        public static void ScaleFrom(GameObject target, Vector3 scale, float time) { }
}
