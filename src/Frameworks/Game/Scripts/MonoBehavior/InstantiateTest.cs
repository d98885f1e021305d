/*
 * Creates one copy of the assigned prefab two seconds after Start, through Invoke.
 */
using UnityEngine;

public class InstantiateTest : MonoBehaviour {

	public GameObject go;

	private void Start() {
		Invoke("create", 2);
	}


	private void create() {
		Instantiate(go);
	}


	private void Update() {
	}

}
