// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; set; }
        public bool mute { get; set; }
        public void Play() { }
        public void Stop() { }
    }
}
