// Stand-in for the UnityEngine.EventSystems pointer handler interfaces (the Unity engine is the host and is not here).
namespace UnityEngine.EventSystems {
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
