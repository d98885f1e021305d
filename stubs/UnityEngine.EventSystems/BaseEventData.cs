// Stand-in for UnityEngine.EventSystems.BaseEventData (the Unity engine is the host and is not here).
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public readonly EventSystem eventSystem;
		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
	}
}
