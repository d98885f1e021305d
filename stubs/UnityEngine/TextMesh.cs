// Stand-in for UnityEngine.TextMesh (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}
}
