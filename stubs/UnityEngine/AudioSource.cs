// Stand-in for UnityEngine.AudioSource (the Unity engine is the host and is not here): keeps what it is told, plays nothing.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true even with no clip and stays true until Stop, unlike Unity, where it
		/// turns false once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
