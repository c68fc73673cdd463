// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public static class F
{
        public static float PowNatural(float baseNum, float power) { throw new System.NotImplementedException(); }
}
