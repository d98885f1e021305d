/*
 * Base component for anything that supplies the points to draw a line through.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractLineData : MonoBehaviour {
	public abstract List<Vector3> GetDrawPoints();
}
