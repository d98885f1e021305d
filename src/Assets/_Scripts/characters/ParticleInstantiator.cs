/*
 * Spawns a new copy of the particle system on each call, sets its position and rotation, and plays
 * it.
 */
using UnityEngine;

public class ParticleInstantiator : MonoBehaviour
{
	public ParticleSystem particles;

	public void apply(Vector3 pos, Quaternion rot)
	{
		ParticleSystem instance = Instantiate(particles);
		instance.transform.position = pos;
		instance.transform.rotation = rot;
		instance.Play();
	}
}
