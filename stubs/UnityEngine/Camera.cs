// Stand-in for UnityEngine.Camera (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 p = position - transform.position;
			return new Vector3(p.x / (2f * orthographicSize * aspect) + 0.5f, p.y / (2f * orthographicSize) + 0.5f, p.z);
		}
	}
}
