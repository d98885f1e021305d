/*
 * When eaten, it marks itself as eaten, flies toward the given point at a speed equal to force,
 * shrinks away over 0.3 s and then deactivates.
 */
using DG.Tweening;
using UnityEngine;

public class Food : MonoBehaviour
{
	public bool wasEaten;

	public void eat(Vector3 pos, float force)
	{
		wasEaten = true;
		Vector2 toMouth = pos - transform.position;
		GetComponent<Rigidbody2D>().velocity = toMouth.normalized * force;
		transform.DOScale(0f, 0.3f).SetEase(Ease.InQuad).OnComplete(() => gameObject.SetActive(false));
	}
}
