/*
 * Fades its SpriteRenderer to onAlpha when switched on and to fully transparent when switched off,
 * over 0.3 s.
 */
using UnityEngine;
using DG.Tweening;

public class LaserAmbient : MonoBehaviour, ISwitchable
{
	public float onAlpha = 1f;

	public void TurnOn()
	{
		GetComponent<SpriteRenderer>().DOFade(onAlpha, 0.3f);
	}

	public void TurnOff()
	{
		GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);
	}
}
