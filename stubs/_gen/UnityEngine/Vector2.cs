// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { }
        public static Vector2 zero { get; set; }
        public static Vector2 right { get; set; }
        public static Vector2 up { get; set; }
        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) { throw new System.NotImplementedException(); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { throw new System.NotImplementedException(); }
        public static Vector2 Max(Vector2 lhs, Vector2 rhs) { throw new System.NotImplementedException(); }
        public static Vector2 Min(Vector2 lhs, Vector2 rhs) { throw new System.NotImplementedException(); }
        public static Vector2 operator *(float d, Vector2 a) { throw new System.NotImplementedException(); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { throw new System.NotImplementedException(); }
        public static Vector2 operator *(Vector2 a, float d) { throw new System.NotImplementedException(); }
    }
}
