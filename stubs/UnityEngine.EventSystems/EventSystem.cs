// Stand-in for UnityEngine.EventSystems.EventSystem (the Unity engine is the host and is not here): no raycasting of its own.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;
		public static bool pointerOverUI;

		static EventSystem() { EngineLoop.onReset += () => { current = null; pointerOverUI = false; }; }

		void Awake() { current = this; }

		public bool IsPointerOverGameObject() { return pointerOverUI; }
	}
}
