// Stand-in for UnityEngine.Canvas (the Unity engine is the host and is not here).
namespace UnityEngine {
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour {
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
	}
}
