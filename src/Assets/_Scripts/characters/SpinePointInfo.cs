/*
 * One getPointOnPath sample: center and edge points, angle in radians and degrees, and a facing
 * sign.
 */
using UnityEngine;

public class SpinePointInfo
{
	public Vector2 midPos;

	public Vector2 botPos;

	public Vector2 topPos;

	public float angle;

	public float angleDegrees;

	public int flipped = 1;
}
