// Stand-in for UnityEngine.RaycastHit2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance, fraction;
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}
}
