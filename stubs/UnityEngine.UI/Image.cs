// Stand-in for UnityEngine.UI.Image (the Unity engine is the host and is not here).
namespace UnityEngine.UI {
	public class Image : Graphic {
		float _fillAmount = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}
}
