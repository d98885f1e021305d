// Stand-in for DOTween (Demigiant), not served by any registry here: generic tweens and Kill by target.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening {
	public static class DOTween {
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			return new Tweener(null, duration, () => { float s = getter(); return k => setter(s + (endValue - s) * k); });
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
			return new Tweener(null, duration, () => { Color s = getter(); return k => setter(ShortcutExtensions.Lerp(s, endValue, k)); });
		}

		public static int Kill(object targetOrId, bool complete = false) { return TweenEngine.Kill(targetOrId, complete); }
	}
}
