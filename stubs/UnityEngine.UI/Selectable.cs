// Stand-in for UnityEngine.UI.Selectable (the Unity engine is the host and is not here): no visual states.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		public bool interactable { get; set; } = true;
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
	}
}
