// Stand-in for DOTween's (Demigiant) Tweener; DOTween is not served by any registry here.
using System;

namespace DG.Tweening {
	public class Tweener : Tween {
		internal Tweener(object target, float duration, Func<Action<float>> startup) : base(duration, startup) { this.target = target; }
	}
}
