// Stand-in for UnityEngine.CircleCollider2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds { get { float r = worldRadius * 2f; return new Bounds(new Vector3(center.x, center.y, transform.position.z), new Vector3(r, r, 0f)); } }

		internal override bool Cast(Vector2 o, Vector2 d, out float dist, out Vector2 normal) {
			Vector2 c = center, f = o - c;
			float r = worldRadius, k = f.sqrMagnitude - r * r, b = Vector2.Dot(f, d), disc = b * b - k;
			dist = 0f;
			normal = -d;
			if (k <= 0f) return true;
			if (disc < 0f) return false;
			dist = -b - (float)System.Math.Sqrt(disc);
			normal = (o + d * dist - c).normalized;
			return dist >= 0f;
		}
	}
}
