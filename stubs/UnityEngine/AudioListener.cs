// Stand-in for UnityEngine.AudioListener (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class AudioListener : Behaviour {
		static float _volume = 1f;

		static AudioListener() { EngineLoop.onReset += () => _volume = 1f; }

		public static float volume { get { return _volume; } set { _volume = value; } }
	}
}
