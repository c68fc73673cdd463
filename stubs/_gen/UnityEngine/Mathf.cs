// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct Mathf
    {
        public static float Abs(float f) { throw new System.NotImplementedException(); }
        public static float Clamp01(float value) { throw new System.NotImplementedException(); }
        public static float Lerp(float a, float b, float t) { throw new System.NotImplementedException(); }
        public static int Max(int a, int b) { throw new System.NotImplementedException(); }
        public static float MoveTowards(float current, float target, float maxDelta) { throw new System.NotImplementedException(); }
        public static float PingPong(float t, float length) { throw new System.NotImplementedException(); }
        public static float Round(float f) { throw new System.NotImplementedException(); }
        public static int RoundToInt(float f) { throw new System.NotImplementedException(); }
        public static float Sign(float f) { throw new System.NotImplementedException(); }
        public static float Sqrt(float f) { throw new System.NotImplementedException(); }
    }
}
