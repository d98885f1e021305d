// Stand-in for the 2D physics step the Unity engine runs after each FixedUpdate (the engine is the host and is not here).
using System.Collections.Generic;

namespace UnityEngine {
	internal static class Physics2DWorld {
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step(float dt) {
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) {
				// Kinematic bodies are not moved at all here, while Unity still moves a kinematic
				// Rigidbody2D by its velocity.
				if (rb.isKinematic) continue;
				rb.velocity += Physics2D.gravity * rb.gravityScale * dt;
				rb.position += rb.velocity * dt;
			}
			List<Collider2D> all = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) if (c.enabled) all.Add(c);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					// Only pairs with a trigger are tested: solid colliders never block each other
					// or send collision messages here, unlike Unity.
					if ((a.isTrigger || b.isTrigger) && a.attachedRigidbody != b.attachedRigidbody && Overlap(a, b)) now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
				}
			}
			foreach ((Collider2D a, Collider2D b) in now) Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach ((Collider2D a, Collider2D b) in touching) if (!now.Contains((a, b))) Send(a, b, "OnTriggerExit2D");
			touching = now;
		}

		static void Send(Collider2D a, Collider2D b, string message) {
			if (a != null) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (b != null) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Collider2D a, Collider2D b) {
			if (a is CircleCollider2D ca && b is CircleCollider2D cb) {
				float r = ca.worldRadius + cb.worldRadius;
				return (ca.center - cb.center).sqrMagnitude < r * r;
			}
			if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1);
			if (a is BoxCollider2D b2 && b is CircleCollider2D c2) return CircleBox(c2, b2);
			Bounds x = a.bounds, y = b.bounds;
			return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
		}

		static bool CircleBox(CircleCollider2D c, BoxCollider2D box) {
			Vector2 p = BoxCollider2D.Rotate(c.center - box.center, -box.angle), h = box.halfSize;
			Vector2 q = new Vector2(System.Math.Clamp(p.x, -h.x, h.x), System.Math.Clamp(p.y, -h.y, h.y));
			float r = c.worldRadius;
			return (p - q).sqrMagnitude < r * r;
		}
	}
}
