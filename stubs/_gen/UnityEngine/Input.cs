// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Input
    {
        public static float GetAxis(string axisName) { throw new System.NotImplementedException(); }
        public static bool GetKeyDown(KeyCode key) { throw new System.NotImplementedException(); }
        public static bool GetMouseButtonDown(int button) { throw new System.NotImplementedException(); }
    }
}
