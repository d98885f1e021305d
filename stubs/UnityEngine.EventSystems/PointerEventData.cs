// Stand-in for UnityEngine.EventSystems.PointerEventData (the Unity engine is the host and is not here).
namespace UnityEngine.EventSystems {
	public class PointerEventData : BaseEventData {
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
