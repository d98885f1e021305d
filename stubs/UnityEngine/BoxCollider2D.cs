// Stand-in for UnityEngine.BoxCollider2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal Vector2 halfSize { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f; } }
		internal float angle => transform.eulerAngles.z * Mathf.Deg2Rad;

		internal static Vector2 Rotate(Vector2 v, float a) {
			float c = Mathf.Cos(a), s = Mathf.Sin(a);
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}

		public override Bounds bounds {
			get {
				Vector2 h = halfSize, ex = Rotate(new Vector2(h.x, 0f), angle), ey = Rotate(new Vector2(0f, h.y), angle);
				Vector2 c = center;
				return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(Mathf.Abs(ex.x) + Mathf.Abs(ey.x), Mathf.Abs(ex.y) + Mathf.Abs(ey.y), 0f) * 2f);
			}
		}

		internal override bool Cast(Vector2 o, Vector2 d, out float dist, out Vector2 normal) {
			float a = angle;
			Vector2 h = halfSize, lo = Rotate(o - center, -a), ld = Rotate(d, -a);
			float[] po = { lo.x, lo.y }, pd = { ld.x, ld.y }, ph = { h.x, h.y };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			dist = 0f;
			normal = -d;
			for (int i = 0; i < 2; i++) {
				if (System.Math.Abs(pd[i]) < 1E-9f) {
					if (System.Math.Abs(po[i]) > ph[i]) return false;
					continue;
				}
				float t1 = (-ph[i] - po[i]) / pd[i], t2 = (ph[i] - po[i]) / pd[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			if (tmax < tmin || tmax < 0f) return false;
			if (tmin <= 0f) return true;
			dist = tmin;
			normal = Rotate(axis == 0 ? new Vector2(-System.Math.Sign(pd[0]), 0f) : new Vector2(0f, -System.Math.Sign(pd[1])), a);
			return true;
		}
	}
}
