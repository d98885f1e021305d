// Stand-in for DOTween's (Demigiant) shortcut extensions (core, Sprite and UI modules); DOTween is not served by any registry here.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return new Tweener(target, duration, () => { Vector3 s = target.localScale; return k => target.localScale = s + (endValue - s) * k; });
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration) {
			return new Tweener(target, duration, () => { float s = target.localScale.x; return k => { Vector3 v = target.localScale; v.x = s + (endValue - s) * k; target.localScale = v; }; });
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration) {
			return new Tweener(target, duration, () => { float s = target.localScale.y; return k => { Vector3 v = target.localScale; v.y = s + (endValue - s) * k; target.localScale = v; }; });
		}

		public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration) {
			return new Tweener(target, duration, () => {
				Vector3 moved = Vector3.zero;
				return k => { Vector3 to = byValue * k; target.position = target.position + (to - moved); moved = to; };
			});
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			return new Tweener(target, duration, () => {
				Quaternion start = target.localRotation;
				if (mode == RotateMode.LocalAxisAdd) return k => target.localRotation = start * Quaternion.Euler(endValue * k);
				// Pre-multiplying the local rotation turns about the parent's axes, so for a
				// parented transform this differs from DOTween's WorldAxisAdd, which adds rotation
				// around world axes.
				if (mode == RotateMode.WorldAxisAdd) return k => target.localRotation = Quaternion.Euler(endValue * k) * start;
				Vector3 s = target.localEulerAngles, change = endValue - s;
				if (mode == RotateMode.Fast) change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
				return k => target.localRotation = Quaternion.Euler(s + change * k);
			});
		}

		public static Tweener DOColor(this Material target, Color endValue, float duration) {
			return ToColor(target, duration, () => target.color, c => target.color = c, endValue);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
			return ToColor(target, duration, () => target.color, c => target.color = c, endValue);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) {
			return ToAlpha(target, duration, () => target.color, c => target.color = c, endValue);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
			return ToColor(target, duration, () => target.color, c => target.color = c, endValue);
		}

		static Tweener ToColor(object target, float duration, Func<Color> get, Action<Color> set, Color end) {
			return new Tweener(target, duration, () => { Color s = get(); return k => set(Lerp(s, end, k)); });
		}

		static Tweener ToAlpha(object target, float duration, Func<Color> get, Action<Color> set, float end) {
			return new Tweener(target, duration, () => { float s = get().a; return k => { Color c = get(); c.a = s + (end - s) * k; set(c); }; });
		}

		internal static Color Lerp(Color a, Color b, float k) {
			return new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
		}

		static float Shortest(float d) {
			d %= 360f;
			return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
		}
	}
}
