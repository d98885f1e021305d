/*
 * Fits a BoxCollider2D between two points every frame, in edit mode too. The box is centred at the
 * midpoint, turned along the line, as long as the gap and laserWidth thick.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Laser : MonoBehaviour
{
	public Transform start;
	public Transform end;
	public BoxCollider2D collider;
	public float laserWidth = 0.2f;

	private void Update()
	{
		Vector2 dir = end.position - start.position;
		collider.transform.position = Vector3.Lerp(start.position, end.position, 0.5f);
		// Atan2 gives the line's angle in the XY plane. Example: dir (0, 2) gives 90 degrees.
		collider.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
		collider.size = new Vector2(dir.magnitude, laserWidth);
	}
}
