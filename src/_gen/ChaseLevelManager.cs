// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class ChaseLevelManager : MonoBehaviour
{
        public static ChaseLevelManager instance;
        public void activateNextBlip() { }
        public void activateNextBlips(PoliceCarController[] policeCars) { }
}
