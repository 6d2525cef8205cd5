// A stand-in for the Unity engine: audio, written from the game's calls. Nothing is heard (there is
// no sound device); sources keep their state, and one-shots are noted for the host.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float spread;
		public float dopplerLevel = 1f;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Host.Sound(clip, volume); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Host.Sound(clip, volume); }

		internal override void OnEnabled() { if (playOnAwake && clip != null) Play(); }
	}
}
