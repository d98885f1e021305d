// Stand-in for UnityEngine.PhysicsMaterial2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class PhysicsMaterial2D : Object {
	}
}
