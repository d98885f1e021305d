// Stand-in for UnityEngine.Collider2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		public abstract Bounds bounds { get; }
		internal Vector2 center { get { Transform t = transform; return t.position + t.rotation * Vector3.Scale(offset, t.lossyScale); } }
		// Nearest hit of a ray (unit direction d) from o: distance 0 and normal -d when o is inside.
		internal abstract bool Cast(Vector2 o, Vector2 d, out float dist, out Vector2 normal);
	}
}
