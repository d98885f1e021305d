/*
 * Draws a closed loop, or part of it, through a start and an end transform using four cubic Bezier
 * segments. calculateControllPoints lays out 13 points in the order start, right-side point, end,
 * left-side point and start again, and the sampling methods walk that chain by ratio. Update
 * rebuilds only when a transform moved or dynamicProperties is set, and because of
 * ExecuteInEditMode this also happens in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(LayerSortingOrder))]
[ExecuteInEditMode]
public class BezierCircleRender : AbstractLineData {

	private const float circConst = 0.55191505f;

	[Header("Points to follow")]
	public Transform startPoint;
	public Transform endPoint;

	[Header("Controll Points (if needed)")]
	public Transform controllPointOne;
	public Transform controllPointTwo;

	[Header("Parameters")]
	public bool reverse;
	public bool arcMode;
	public bool dynamicProperties;
	public float sideOffset;

	[Header("Debug")]
	public bool debugMode;

	[Range(0.0f, 360.0f)]
	public float degrees = 360.0f;
	/// <summary>
	/// Number of samples, spread evenly from 0 to degrees.
	/// </summary>
	public int quality = 20;

	[Header("Offsets")]
	public float controlPointsScale = 1.0f;
	public float scaledSideOffset = 1.0f;

	private List<Vector3> _cpPoints = new List<Vector3>();

	public void Awake() {
		if (startPoint == null || endPoint == null) {
			Debug.Log("BezierCircleRender :: Start or end point reference is not set or null on " + gameObject.name);
			return;
		}
		renderLine();
	}

	public void Update() {
		if (quality <= 0 || startPoint == null || endPoint == null) {
			return;
		}
		// Skips work unless a transform moved; renderLine clears hasChanged, so the following
		// frames skip again.
		if (!dynamicProperties && !startPoint.hasChanged && !endPoint.hasChanged) {
			return;
		}
		renderLine();
	}

	private void renderLine() {
		calculateControllPoints();
		drawLine();
		endPoint.hasChanged = false;
		startPoint.hasChanged = false;
	}

	public Vector3 getPointAtDegree(float degs) {
		return getPointAtRatio(degs / 360.0f);
	}

	public Vector3 getPointAtRatio(float ratio) {
		if (reverse) {
			ratio = 1.0f - ratio;
		}
		float timePerStep = 0.25f;
		// Picks one of four quarters and a local t. Ratio 0.6 gives ceil(2.4) = 3 and t = 1 -
		// (0.75 - 0.6) / 0.25 = 0.4. Ratio 0 clamps to 1 with t = 0, which is the start point.
		int currentConnectedPointIndex = Mathf.CeilToInt(ratio / timePerStep);
		if (currentConnectedPointIndex <= 0) {
			currentConnectedPointIndex = 1;
		}
		float actualTime = 1.0f - ((currentConnectedPointIndex * timePerStep) - ratio) / timePerStep;
		// Neighbouring segments share an end point, so segment k begins at point 3k - 3, giving 0,
		// 3, 6 and 9.
		int pOffsetIndex = (currentConnectedPointIndex * 3) - 3;
		return calculateBezierPoint(actualTime, _cpPoints[0 + pOffsetIndex], _cpPoints[1 + pOffsetIndex], _cpPoints[2 + pOffsetIndex], _cpPoints[3 + pOffsetIndex]);
	}

	private void calculateControllPoints() {
		_cpPoints = new List<Vector3>();
		Vector3 diff = endPoint.position - startPoint.position;
		float distance = diff.magnitude;
		float distanceHalf = distance * 0.5f;
		Vector3 center = startPoint.position + diff * 0.5f;
		float angle = Mathf.Atan2(diff.y, diff.x);
		Vector3 direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
		Vector3 pDirection = new Vector3(Mathf.Cos(angle + Mathf.PI), Mathf.Sin(angle + Mathf.PI), 0);
		Vector3 rightDirection = new Vector3(Mathf.Cos(angle + Mathf.PI * 0.5f * 3), Mathf.Sin(angle + Mathf.PI * 0.5f * 3), 0);
		Vector3 leftDirection = new Vector3(Mathf.Cos(angle + Mathf.PI * 0.5f), Mathf.Sin(angle + Mathf.PI * 0.5f), 0);
		Vector3 one = startPoint.position;
		Vector3 two = endPoint.position;
		Vector3 thr;
		// Without control transforms, each side point sits half the chord from the centre,
		// perpendicular to it. For start (0,0) and end (2,0), the right direction is (0,-1), so
		// thr = (1,-1) and fou = (1,1) with default scales and no sideOffset.
		if (controllPointOne != null) {
			thr = controllPointOne.position + sideOffset * rightDirection;
		} else {
			thr = center + scaledSideOffset * rightDirection * distanceHalf + sideOffset * rightDirection;
		}
		Vector3 fou;
		if (controllPointTwo != null) {
			fou = controllPointTwo.position - sideOffset * rightDirection;
		} else {
			fou = center + scaledSideOffset * leftDirection * distanceHalf + sideOffset * leftDirection;
		}
		float distance02 = Vector3.Distance(thr, fou);
		float divider = distance * circConst * controlPointsScale * 0.5f;
		// if arc mode is enabled circle will look more like a curve
		float controllPointDividerArcMode = 0.0f;
		// In arc mode the handles at start and end have zero length, so the curve leaves those
		// points with no perpendicular pull.
		if (!arcMode) {
			controllPointDividerArcMode = distance02 * circConst * controlPointsScale * 0.5f;
		}
		_cpPoints.Add(one);
		_cpPoints.Add(one + rightDirection * controllPointDividerArcMode);
		_cpPoints.Add(thr + pDirection * divider);
		_cpPoints.Add(thr);
		_cpPoints.Add(thr + direction * divider);
		_cpPoints.Add(two + rightDirection * controllPointDividerArcMode);
		_cpPoints.Add(two);
		_cpPoints.Add(two + leftDirection * controllPointDividerArcMode);
		_cpPoints.Add(fou + direction * divider);
		_cpPoints.Add(fou);
		_cpPoints.Add(fou + pDirection * divider);
		_cpPoints.Add(one + leftDirection * controllPointDividerArcMode);
		_cpPoints.Add(one);
	}

	private void drawLine() {
		if (GetComponent<LineRenderer>() != null) {
			GetComponent<LineRenderer>().SetVertexCount(quality);
			for (int i = 0; i < quality; i++) {
				// With quality 5 and 360 degrees, the samples fall at ratios 0, 0.25, 0.5, 0.75
				// and 1, which are start, thr, end, fou and start again.
				float ratio = (float)i / (float)(quality - 1);
				GetComponent<LineRenderer>().SetPosition(i, getPointAtDegree(degrees * ratio));
			}
		}
	}

	/// <summary>
	/// Samples the control points from the last renderLine without recomputing them.
	/// </summary>
	public override List<Vector3> GetDrawPoints() {
		List<Vector3> pts = new List<Vector3>();
		for (int i = 0; i < quality; i++) {
			float ratio = (float)i / (float)(quality - 1);
			pts.Add(getPointAtDegree(degrees * ratio));
		}
		return pts;
	}

	/// <summary>
	/// Cubic Bezier in Bernstein form: t = 0 returns p1 and t = 1 returns p2.
	/// </summary>
	private static Vector3 calculateBezierPoint(float t, Vector3 p1, Vector3 c1, Vector3 c2, Vector3 p2) {
		float u = 1 - t;
		float tt = t * t;
		float uu = u * u;
		float uuu = uu * u;
		float ttt = tt * t;
		Vector3 p = uuu * p1; //first term
		p += 3 * uu * t * c1; //second term
		p += 3 * u * tt * c2; //third term
		p += ttt * p2; //fourth term
		return p;
	}

	public void OnDrawGizmos() {
		if (!debugMode)
			return;
		int size = _cpPoints.Count;
		for (int i = 0; i < size; i++) {
			Gizmos.DrawIcon(_cpPoints[i], "Light Gizmo.tiff", false);
		}
	}
}
