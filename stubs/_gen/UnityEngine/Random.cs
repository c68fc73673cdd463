// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Random
    {
        public static int Range(int min, int max) { throw new System.NotImplementedException(); }
    }
}
