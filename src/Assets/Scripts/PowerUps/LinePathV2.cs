/*
 * Builds a BezierCurve from the control Transforms' world positions as they are at the moment of
 * the call.
 */
using UnityEngine;

public class LinePathV2 : MonoBehaviour {
	public Transform[] controlPoints;

	public BezierCurve getBezier() {
		Vector3[] points = new Vector3[controlPoints.Length];
		for (int i = 0; i < points.Length; i++) {
			points[i] = controlPoints[i].position;
		}
		return new BezierCurve(points);
	}
}
