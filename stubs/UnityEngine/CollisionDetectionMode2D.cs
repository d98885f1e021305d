// Stand-in for UnityEngine.CollisionDetectionMode2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public enum CollisionDetectionMode2D { Discrete, Continuous }
}
