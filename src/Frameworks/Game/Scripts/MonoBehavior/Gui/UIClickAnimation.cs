/*
 * Presses a UI element down to pressedScale over 0.1 s and springs it back to full size over 0.2 s
 * on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIClickAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public float pressedScale = 0.9f;

	public void OnPointerDown(PointerEventData eventData) {
		transform.DOScale(pressedScale, 0.1f).SetEase(Ease.OutQuad);
	}

	public void OnPointerUp(PointerEventData eventData) {
		transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
	}

}
