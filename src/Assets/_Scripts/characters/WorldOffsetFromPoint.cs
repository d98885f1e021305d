/*
 * Each late frame, keeps this object at a fixed world offset from point, regardless of point's
 * rotation.
 */
using UnityEngine;

public class WorldOffsetFromPoint : MonoBehaviour
{
	public Transform point;

	public Vector3 offset;

	public void LateUpdate()
	{
		transform.position = point.position + offset;
	}
}
