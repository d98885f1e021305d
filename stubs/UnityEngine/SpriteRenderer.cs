// Stand-in for UnityEngine.SpriteRenderer (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class SpriteRenderer : Renderer {
		public SpriteRenderer() { sharedMaterial = new Material(Shader.Find("Sprites/Default")); }

		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}
}
