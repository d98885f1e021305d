// Stand-in for UnityEngine.Rigidbody2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;
		public Vector2 centerOfMass;
		public bool freezeRotation;
		public CollisionDetectionMode2D collisionDetectionMode;
		public Vector2 position {
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
		}
	}
}
