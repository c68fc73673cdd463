// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public struct LayerMask
    {
        public static implicit operator int(LayerMask mask) { throw new System.NotImplementedException(); }
    }
}
