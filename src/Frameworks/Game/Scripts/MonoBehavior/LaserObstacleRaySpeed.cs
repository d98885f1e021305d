/*
 * Holds one inspector-editable moveSpeed value, 0.4 by default, with no behaviour.
 */
using UnityEngine;

public class LaserObstacleRaySpeed : MonoBehaviour {
	public float moveSpeed = 0.4f;
}
