// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct Color
    {
        public float a;
        public Color(float r, float g, float b) { }
        public static Color red { get; set; }
        public static Color blue { get; set; }
        public static Color white { get; set; }
    }
}
