// Stand-in for UnityEngine.UI.Button (the Unity engine is the host and is not here).
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }

		readonly ButtonClickedEvent _onClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return _onClick; } }
	}
}
