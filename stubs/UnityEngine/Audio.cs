// Stand-in for the Unity engine: AudioSource and AudioClip. Nothing is heard; a source knows what it plays.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds. Unity reads it from the sound file; here the host sets it.</summary>
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		float startedAt;
		bool playing;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }

		/// <summary>From Play until Stop, or until the clip's length has passed (real time, as sound ignores timeScale).</summary>
		public bool isPlaying
		{
			get { return playing && clip && Time.realtimeSinceStartup - startedAt < clip.length && enabled && gameObject.activeInHierarchy; }
		}

		public void Play()
		{
			if (!clip || !enabled || !gameObject.activeInHierarchy)
				return;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }
	}
}
