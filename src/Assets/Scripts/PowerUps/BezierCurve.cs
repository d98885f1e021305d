/*
 * Evaluates a Bézier curve of any degree by repeated linear interpolation.
 */
using UnityEngine;

public class BezierCurve {
	private Vector3[] _points;

	public BezierCurve(Vector3[] points) {
		_points = points;
	}

	public Vector3 getPointAt(float ratio) {
		// Working on a clone keeps the stored points unchanged between calls.
		Vector3[] p = (Vector3[])_points.Clone();
		for (int n = p.Length - 1; n > 0; n--) {
			for (int i = 0; i < n; i++) {
				p[i] = Vector3.Lerp(p[i], p[i + 1], ratio);
			}
		}
		return p[0];
	}
}
