// Stand-in for UnityEngine.Sprite (the Unity engine is the host and is not here): a size, no pixels.
namespace UnityEngine {
	public class Sprite : Object {
		public Bounds bounds { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			return new Sprite { bounds = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), size) };
		}
	}
}
