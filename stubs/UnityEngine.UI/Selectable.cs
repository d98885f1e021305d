// Stand-in for UnityEngine.UI.Selectable (the Unity engine is the host and is not here): no visual states.
namespace UnityEngine.UI {
	public class Selectable : MonoBehaviour {
		public bool interactable { get; set; } = true;
	}
}
