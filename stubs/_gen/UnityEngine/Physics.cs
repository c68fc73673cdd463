// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { throw new System.NotImplementedException(); }
    }
}
