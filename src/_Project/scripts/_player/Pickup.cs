/*
 * Marks an item collected with a sound; removeAtPosition moves it, shrinks it to zero over 0.3 s,
 * then deactivates it.
 */
using DG.Tweening;
using UnityEngine;

public class Pickup : MonoBehaviour
{
	public bool wasCollected;

	public void collect()
	{
		wasCollected = true;
		SoundEffects.script.play("pickup-1");
	}

	public void removeAtPosition(Vector3 pos)
	{
		transform.position = pos;
		transform.DOScale(0f, 0.3f).SetEase(Ease.InQuad).OnComplete(() => gameObject.SetActive(false));
	}
}
