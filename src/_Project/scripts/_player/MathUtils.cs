/*
 * Small math helpers for forces given by an angle, for clamping and for approximate float
 * equality.
 */
using UnityEngine;

public static class MathUtils
{
	public static Vector2 getForceFromAngle(float degrees, float force)
	{
		float rad = degrees * Mathf.Deg2Rad;
		// Example: 90 degrees with force 5 gives (0, 5), up to rounding.
		return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * force;
	}

	public static float limitTo(float value, float min, float max)
	{
		return value < min ? min : (value > max ? max : value);
	}

	public static bool isFloatEqual(float a, float b)
	{
		// Example: a difference of 0.00005 counts as equal and 0.0002 does not.
		return Mathf.Abs(a - b) < 0.0001f;
	}

	public static void addForceWithAngle(Rigidbody2D body, float degrees, float force)
	{
		body.AddForce(getForceFromAngle(degrees, force));
	}
}
