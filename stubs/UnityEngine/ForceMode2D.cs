// Stand-in for UnityEngine.ForceMode2D (the Unity engine is the host and is not here).
namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }
}
