/*
 * Alert overlay that closes itself once its HoldButton reports a completed hold. The title, body
 * and confirm label are set from code.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayHoldConfirm : OverlayAlert {

	public Text confirmText;
	public HoldButton button;

	public override void Awake() {
		base.Awake();
		button.holdClick.AddListener(close);
	}

	public void SetContent(string title, string text) {
		this.title.text = title;
		content.text = text;
	}

	public void SetConfirmText(string text) {
		confirmText.text = text;
	}

}
