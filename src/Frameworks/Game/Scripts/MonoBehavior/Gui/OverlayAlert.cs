/*
 * Overlay with title and content Text fields for callers and subclasses to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayAlert : Overlay {

	public Text title;
	public Text content;

}
