// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { }
        public void Set(float newX, float newY, float newZ) { }
        public static Vector3 zero { get; set; }
        public static Vector3 one { get; set; }
        public static Vector3 up { get; set; }
        public static Vector3 right { get; set; }
        public float magnitude => default;
        public float sqrMagnitude => default;
        public Vector3 normalized => default;
        public static float Angle(Vector3 from, Vector3 to) { throw new System.NotImplementedException(); }
        public static Vector3 Cross(Vector3 lhs, Vector3 rhs) { throw new System.NotImplementedException(); }
        public static float Distance(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static float Dot(Vector3 lhs, Vector3 rhs) { throw new System.NotImplementedException(); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { throw new System.NotImplementedException(); }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) { throw new System.NotImplementedException(); }
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t) { throw new System.NotImplementedException(); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
        public static Vector3 operator /(Vector3 a, float d) { throw new System.NotImplementedException(); }
        public static bool operator ==(Vector3 lhs, Vector3 rhs) { throw new System.NotImplementedException(); }
        public static bool operator !=(Vector3 lhs, Vector3 rhs) { throw new System.NotImplementedException(); }
        public static implicit operator Vector2(Vector3 v) { throw new System.NotImplementedException(); }
        public static implicit operator Vector3(Vector2 v) { throw new System.NotImplementedException(); }
    }
}
