/*
 * Entering marks the portal occupied and pulses its scale, and any collider leaving its trigger
 * frees it again; canBeUsed reports that flag.
 */
using DG.Tweening;
using UnityEngine;

public class Portal : MonoBehaviour
{
	public Portal portalOut;

	private bool _isOccupied;

	public bool canBeUsed()
	{
		return !_isOccupied;
	}

	public void exit()
	{
		SoundEffects.script.play("portal-1");
	}

	public void enter()
	{
		_isOccupied = true;
		transform.DOScale(1.2f, 0.2f).SetLoops(2, LoopType.Yoyo);
	}

	public void OnTriggerExit2D()
	{
		_isOccupied = false;
	}
}
