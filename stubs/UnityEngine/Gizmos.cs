// Stand-in for UnityEngine.Gizmos (the Unity engine is the host and is not here; gizmos draw nothing).
namespace UnityEngine {
	public static class Gizmos {
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}
}
