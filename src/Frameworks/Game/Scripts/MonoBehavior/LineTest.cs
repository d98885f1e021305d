/*
 * Component whose only member is an empty Start, so attaching it has no effect.
 */
using UnityEngine;

public class LineTest : MonoBehaviour {

	public void Start() {

	}

}
