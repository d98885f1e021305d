// Stand-in for the 2D Dynamic Lights renderer (2DDL), not served by any registry here: keeps its settings, lights nothing.
using UnityEngine;

public class DynamicLight : MonoBehaviour {
	public Material LightMaterial;
	public float LightRadius;
}
