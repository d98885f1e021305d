// Stand-in for UnityEngine.RectTransform (the Unity engine is the host and is not here).
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		internal RectTransform() { }

		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		internal override void CopyLocal(Transform src) {
			base.CopyLocal(src);
			if (src is RectTransform r) sizeDelta = r.sizeDelta;
		}
	}
}
