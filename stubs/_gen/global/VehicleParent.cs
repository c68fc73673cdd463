// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class VehicleParent : MonoBehaviour
{
        public Rigidbody rb;
        public float velMag;
        public bool STOP_ACCELERATION;
        public bool steerInputManual;
        public bool chaseTurnDirectionClockWise;
        public Vector3 targetPointChase;
        public int driftCounter;
        public ParticleSystem explosionHeroCar;
        public ParticleSystem sparks;
        public ParticleSystem sparks1;
        public Transform[] wheels;
        public void SetAccel(float f) { }
        public void SetBrake(float f) { }
        public void SetSteer(float f) { }
        public void SetEbrake(float f) { }
}
