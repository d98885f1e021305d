// Stand-in for UnityEngine.UI.Graphic (the Unity engine is the host and is not here): keeps its colour, draws nothing.
namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour {
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
	}
}
