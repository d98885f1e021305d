// Stand-in for UnityEngine.MeshRenderer (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class MeshRenderer : Renderer {
	}
}
