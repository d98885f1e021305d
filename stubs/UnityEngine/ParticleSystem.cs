// Stand-in for UnityEngine.ParticleSystem (the Unity engine is the host and is not here): keeps its state, draws nothing.
namespace UnityEngine {
	public class ParticleSystem : Component {
		public float startRotation;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public int emittedCount;

		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { emittedCount += count; }
	}
}
