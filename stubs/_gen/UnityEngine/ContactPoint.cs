// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point => default;
        public Vector3 normal => default;
        public Collider thisCollider => default;
        public Collider otherCollider => default;
    }
}
