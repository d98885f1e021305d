// Stand-in for DOTween's (Demigiant) TweenManager, stepped by the engine loop; DOTween is not served by any registry here.
using System.Collections.Generic;

namespace DG.Tweening {
	internal static class TweenEngine {
		static readonly List<Tween> _tweens = new List<Tween>();

		internal static void Add(Tween t) { _tweens.Add(t); }
		internal static void Reset() { _tweens.Clear(); }

		internal static void Step(float dt) {
			foreach (Tween t in _tweens.ToArray()) if (t.active) t.Update(dt);
			_tweens.RemoveAll(t => !t.active);
		}

		internal static int Kill(object target, bool complete) {
			int n = 0;
			foreach (Tween t in _tweens.ToArray()) {
				if (!t.active || !Equals(t.target, target)) continue;
				t.Kill(complete);
				n++;
			}
			return n;
		}
	}
}
