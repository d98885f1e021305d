// Stand-in for UnityEngine.UI.Text (the Unity engine is the host and is not here).
namespace UnityEngine.UI {
	public class Text : Graphic {
		public string text { get; set; } = "";
	}
}
