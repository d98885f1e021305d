/*
 * Each late frame, places the parts evenly along the spine path, with the first part at 0 and the
 * last at 1.
 */
using UnityEngine;

public class BodyBase : MonoBehaviour
{
	public Spine spine;

	public Transform[] parts;

	public void LateUpdate()
	{
		for (int i = 0; i < parts.Length; i++)
		{
			// Example: 5 parts are sampled at 0, 0.25, 0.5, 0.75 and 1.
			place(parts[i], spine.getPointOnPath((float)i / (parts.Length - 1)));
		}
	}

	protected virtual void place(Transform part, SpinePointInfo point)
	{
		part.position = point.midPos;
		part.rotation = Quaternion.Euler(0f, 0f, point.angleDegrees);
		// point.flipped goes into the X scale. The Y scale stretches to the distance between the
		// top and bottom points.
		part.localScale = new Vector3(point.flipped, Vector2.Distance(point.topPos, point.botPos), 1f);
	}
}
