/*
 * Base popup: open tweens the scale from zero to one, and close tweens it back to zero and then
 * destroys the object. Awake first shrinks it to zero. sortingOrder is copied to a Canvas on the
 * same object when there is one.
 */
using UnityEngine;
using DG.Tweening;

public class Overlay : UIComponent {

	public float showTime = 0.3f;
	public float hideTime = 0.2f;

	private int _sortingOrder;

	public virtual void Awake() {
		transform.localScale = Vector3.zero;
	}

	public override void open() {
		animateOpen();
	}

	public override void close() {
		animateClose();
		// Listeners hear of the close at once, while the shrink tween is still running.
		dispatchOnClosed();
	}

	public virtual void animateOpen() {
		transform.DOScale(1f, showTime).SetEase(Ease.OutBack);
	}

	public virtual void animateClose() {
		// Stops any scale tween still running on this transform so it cannot compete with the
		// shrink.
		DOTween.Kill(transform);
		transform.DOScale(0f, hideTime).SetEase(Ease.InQuad).OnComplete(() => Destroy(gameObject));
	}

	public int sortingOrder {
		get {
			return _sortingOrder;
		}
		set {
			_sortingOrder = value;
			Canvas canvas = GetComponent<Canvas>();
			if (canvas != null) canvas.sortingOrder = value;
		}
	}

}
