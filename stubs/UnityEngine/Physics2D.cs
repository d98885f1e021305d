// Stand-in for UnityEngine.Physics2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5) {
			Vector2 d = direction.normalized;
			RaycastHit2D best = default;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
				if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0 || !c.Cast(origin, d, out float t, out Vector2 n) || t > distance) continue;
				if (best.collider != null && t >= best.distance) continue;
				best = new RaycastHit2D { collider = c, point = origin + d * t, normal = n, distance = t, fraction = t / distance };
			}
			return best;
		}
	}
}
