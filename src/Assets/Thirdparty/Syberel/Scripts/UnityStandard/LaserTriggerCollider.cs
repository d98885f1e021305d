/*
 * Shortens the laser's beams while something blocks them. Trigger enter and exit keep a count of
 * overlapping colliders. On every stay frame it raycasts both ways between the ends, ignoring the
 * Danger, Default, GameElements and ShadowLayer layers.
 */
using UnityEngine;

public class LaserTriggerCollider : MonoBehaviour
{
	public Laser laser;

	private LaserVisual _visual;

	private int _colliderCount;

	private void Awake()
	{
		_visual = laser.GetComponent<LaserVisual>();
	}

	private void OnTriggerEnter2D()
	{
		++_colliderCount;
	}

	private void OnTriggerStay2D()
	{
		int layerDanger = LayerMask.NameToLayer("Danger");
		int layerDefault = LayerMask.NameToLayer("Default");
		int gameElements = LayerMask.NameToLayer("GameElements");
		int shadow = LayerMask.NameToLayer("ShadowLayer");
		int layerMask = ~((1 << layerDanger) | (1 << layerDefault) | (1 << gameElements) | (1 << shadow));

		Vector3 startDir = (laser.end.position-laser.start.position).normalized;
		Vector3 endDir = (laser.start.position-laser.end.position).normalized;

		RaycastHit2D startHit = Physics2D.Raycast(laser.start.position, startDir, Vector3.Distance(laser.start.position,laser.end.position),layerMask);
		RaycastHit2D endHit = Physics2D.Raycast(laser.end.position, endDir, Vector3.Distance(laser.end.position,laser.start.position),layerMask);

		if (startHit.collider != null || endHit.collider != null)
		{
			// Each beam stops at its own ray's hit; a ray that misses reports distance 0, which
			// leaves that beam at 0.01 units.
			_visual.startBlock.beam.SetBeamLength(startHit.distance);
			_visual.endBlock.beam.SetBeamLength(endHit.distance);
			_visual.startBlock.beam.SetAsColliding();
			_visual.endBlock.beam.SetAsColliding();

		}
		else
		{
			Debug.Log("Resetting beams");
			_visual.ResetBeams();
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		--_colliderCount;

		// The beams reset only once the last overlapping collider has left.
		if (_colliderCount == 0)
		{
			Debug.Log("Exit, so i reset beams");
			_visual.ResetBeams();
		}
	}
}
