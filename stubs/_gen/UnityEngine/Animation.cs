// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public void Play() { }
        public void Stop() { }
    }
}
