// Stand-in for DOTween's (Demigiant) TweenExtensions; DOTween is not served by any registry here.
namespace DG.Tweening {
	public static class TweenExtensions {
		public static void Kill(this Tween t, bool complete = false) {
			if (!t.active) return;
			if (complete && t.loops >= 0) t.Goto(true);
			t.active = false;
		}

		public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
		public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
	}
}
