using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this component does nothing at runtime.
/// </summary>
public class LockGateCenter : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	

	void Update () {
	}
}
