// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; }
        public int maxParticles { get; set; }
        public float startSize { get; set; }
        public void Play() { }
    }
}
