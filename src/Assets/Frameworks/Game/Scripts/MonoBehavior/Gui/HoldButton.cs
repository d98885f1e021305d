/*
 * Fires holdClick once the pointer has stayed pressed on this UI element for holdTime seconds,
 * measured from the press; releasing earlier cancels it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HoldButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public float holdTime = 5f;
	public UnityEvent holdClick = new UnityEvent();

	private bool _isDown;
	private float _downTime;

	public void OnPointerDown(PointerEventData eventData) {
		_isDown = true;
		_downTime = Time.time;
	}

	public void OnPointerUp(PointerEventData eventData) {
		_isDown = false;
	}

	public void Update() {
		if (_isDown && Time.time - _downTime >= holdTime) {
			// Clearing the flag before invoking makes one press fire at most once, even if the
			// pointer is still held.
			_isDown = false;
			holdClick.Invoke();
		}
	}

}
