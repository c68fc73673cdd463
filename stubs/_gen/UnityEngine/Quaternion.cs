// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public static Quaternion identity { get; set; }
        public Vector3 eulerAngles => default;
        public static Quaternion Euler(float x, float y, float z) { throw new System.NotImplementedException(); }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { throw new System.NotImplementedException(); }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { throw new System.NotImplementedException(); }
        public static Quaternion LookRotation(Vector3 forward) { throw new System.NotImplementedException(); }
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) { throw new System.NotImplementedException(); }
    }
}
