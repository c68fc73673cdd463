// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { throw new System.NotImplementedException(); }
        public static void UnloadUnusedAssets() { }
    }
}
