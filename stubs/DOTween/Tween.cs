// Stand-in for DOTween's (Demigiant) Tween; DOTween is not served by any registry here.
using System;
using UnityEngine;

namespace DG.Tweening {
	public abstract class Tween {
		internal object target;
		internal float duration, delay, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal AnimationCurve curve;
		internal TweenCallback onComplete;
		internal bool active = true, playing = true;
		readonly Func<Action<float>> _startup;
		Action<float> _apply;

		internal Tween(float duration, Func<Action<float>> startup) {
			this.duration = duration;
			_startup = startup;
			TweenEngine.Add(this);
		}

		internal void Update(float dt) {
			if (target is UnityEngine.Object o && o == null) { active = false; return; }
			if (!playing) return;
			if (delay > 0f) {
				delay -= dt;
				if (delay > 0f) return;
				dt = -delay;
				delay = 0f;
			}
			position += dt;
			Goto(loops >= 0 && position >= duration * loops);
		}

		internal void Goto(bool end) {
			if (_apply == null) _apply = _startup();
			int loop = end ? loops - 1 : duration > 0f ? (int)(position / duration) : 0;
			float p = end ? 1f : duration > 0f ? position / duration - loop : 0f;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
			_apply(EaseManager.Evaluate(ease, curve, p));
			if (!end) return;
			active = false;
			if (onComplete != null) onComplete();
		}
	}
}
