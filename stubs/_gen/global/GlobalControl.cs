// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class GlobalControl : MonoBehaviour
{
        public static Vector3 worldUpDir;
}
