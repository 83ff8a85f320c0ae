// Stand-in for the Unity engine: sound that keeps its state (clip, volume, loop, playing) and plays nothing.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		AudioClip current;
		[System.NonSerialized] bool playing;
		public float volume = 1;
		public bool loop;
		public AudioClip clip { get { return current; } set { if (value != current) playing = false; current = value; } }
		public bool isPlaying { get { return playing && current != null && enabled && gameObject.activeInHierarchy; } }
		[field: System.NonSerialized] public AudioClip lastOneShot { get; private set; }
		public void Play() { playing = enabled && gameObject.activeInHierarchy; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { if (enabled && gameObject.activeInHierarchy) lastOneShot = clip; }
	}
}
