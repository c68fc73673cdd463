// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; }
    }
}
