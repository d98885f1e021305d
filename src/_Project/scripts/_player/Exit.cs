/*
 * Masks a Maskable and moves its items by the offset from the Maskable to this exit over time.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	public float time = 1f;

	public void goIn(Maskable maskable)
	{
		maskable.setMasked(true);
		maskable.moveBy(transform.position - maskable.transform.position, time, 0f);
	}
}
