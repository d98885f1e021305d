// Stand-in for UnityEngine.AnimationCurve (the Unity engine is the host and is not here).
using System.Linq;

namespace UnityEngine {
	public class AnimationCurve {
		Keyframe[] _keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys { get => (Keyframe[])_keys.Clone(); set => _keys = value.OrderBy(k => k.time).ToArray(); }

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

		public float Evaluate(float time) {
			int n = _keys.Length;
			if (n == 0) return 0f;
			if (time <= _keys[0].time) return _keys[0].value;
			if (time >= _keys[n - 1].time) return _keys[n - 1].value;
			int i = 0;
			while (time > _keys[i + 1].time) i++;
			Keyframe a = _keys[i], b = _keys[i + 1];
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
