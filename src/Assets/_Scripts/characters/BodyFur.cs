/*
 * Places each part at the spine's top point and angle, leaving its scale as it is.
 */
using UnityEngine;

public class BodyFur : BodyBase
{
	protected override void place(Transform part, SpinePointInfo point)
	{
		part.position = point.topPos;
		part.rotation = Quaternion.Euler(0f, 0f, point.angleDegrees);
	}
}
