// Stand-in for DOTween's (Demigiant) EaseManager: DOTween's ease formulas for the Ease values; DOTween is not served by any registry here.
using System;
using UnityEngine;

namespace DG.Tweening {
	internal static class EaseManager {
		/// <summary>
		/// Overshoot and the elastic period are fixed here, whereas DOTween lets each tween set
		/// them through SetEase's extra arguments.
		/// </summary>
		const float Overshoot = 1.70158f, TwoPi = (float)(Math.PI * 2);

		internal static float Evaluate(Ease ease, AnimationCurve curve, float t) {
			if (curve != null) {
				Keyframe[] keys = curve.keys;
				return curve.Evaluate(t * (keys.Length > 0 ? keys[keys.Length - 1].time : 0f));
			}
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return -t * (t - 2f);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
				case Ease.OutQuart: t -= 1f; return -(t * t * t * t - 1f);
				case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
				case Ease.OutBack: t -= 1f; return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
				case Ease.OutElastic:
					if (t == 0f || t == 1f) return t;
					const float period = 0.3f;
					float s = period / TwoPi * (float)Math.Asin(1f / Overshoot);
					return Overshoot * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * TwoPi / period) + 1f;
			}
			return t;
		}
	}
}
