// Stand-in for UnityEngine.Animation (the Unity engine is the host and is not here): keeps its playing flag.
namespace UnityEngine {
	public class Animation : Behaviour {
		public bool playAutomatically = true;
		public bool isPlaying { get; private set; }

		public bool Play() { return isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
