/*
 * Persistent singleton that instantiates overlays from registered prefabs and tracks the open
 * ones. Each added overlay gets a sorting order above every open one. Its onClosed subscription
 * takes it off the list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverlayManager : MonoBehaviour {

	public static OverlayManager script;
	public List<Overlay> overlays = new List<Overlay>();
	public int baseSortingOrder = 10;

	private List<Overlay> _open = new List<Overlay>();

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public T GetOverlay<T>() where T : Overlay {
		foreach (Overlay prefab in overlays) {
			if (prefab.GetType() == typeof(T)) {
				// The type must match exactly, so a prefab of a subclass of T is not returned;
				// with no match the result is null.
				return Instantiate<T>((T)prefab, transform);
			}
		}
		return null;
	}

	// closeOthers: the overlays open now close first; otherwise it stacks on top of them
	public void AddOverlay(Overlay overlay, bool closeOthers) {
		if (closeOthers) {
			// Iterates a copy so that _open can change while the overlays close.
			foreach (Overlay open in _open.ToArray()) open.close();
		}
		overlay.sortingOrder = GetSortingOrderForTop();
		_open.Add(overlay);
		overlay.onClosed += onOverlayClosed;
		overlay.open();
	}

	public int GetSortingOrderForTop() {
		int top = baseSortingOrder;
		foreach (Overlay open in _open) {
			// Example: base 10 with open orders 10 and 11 gives 12; with none open it gives 10.
			if (open.sortingOrder >= top) top = open.sortingOrder + 1;
		}
		return top;
	}

	private void onOverlayClosed(UIComponent target) {
		target.onClosed -= onOverlayClosed;
		_open.Remove((Overlay)target);
	}

}
