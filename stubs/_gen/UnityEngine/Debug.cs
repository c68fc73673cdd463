// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { }
        public static void LogError(object message) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
