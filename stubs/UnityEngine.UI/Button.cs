// Stand-in for UnityEngine.UI.Button (the Unity engine is the host and is not here).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent { }

		readonly ButtonClickedEvent _onClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return _onClick; } }

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}
}
