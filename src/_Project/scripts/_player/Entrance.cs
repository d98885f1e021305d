/*
 * Moves a Maskable out along this object's right direction while masked. onMaskableOutOfEntrance
 * fires halfway through the move and onMaskableVisible fires at its end. unMask lifts the mask as
 * a separate call.
 */
using UnityEngine;

public class Entrance : MonoBehaviour
{
	public delegate void EntranceEvent();

	public event EntranceEvent onMaskableVisible;

	public event EntranceEvent onMaskableOutOfEntrance;

	public float distance = 2f;

	public float time = 1f;

	public void goOut(Maskable maskable, float delay)
	{
		maskable.setMasked(true);
		maskable.moveBy(transform.right * distance, time, delay);
		// Example: delay 0.5 and time 1 fire the events at 1 s and 1.5 s.
		Invoke("maskableOut", delay + time * 0.5f);
		Invoke("maskableVisible", delay + time);
	}

	public void unMask(Maskable maskable)
	{
		maskable.setMasked(false);
	}

	private void maskableOut()
	{
		if (onMaskableOutOfEntrance != null)
		{
			onMaskableOutOfEntrance();
		}
	}

	private void maskableVisible()
	{
		if (onMaskableVisible != null)
		{
			onMaskableVisible();
		}
	}
}
