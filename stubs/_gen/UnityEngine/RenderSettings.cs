// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
    }
}
