// Stand-in for UnityEngine.Texture2D (the Unity engine is the host and is not here): a size, no pixels.
namespace UnityEngine {
	public class Texture2D : Object {
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
