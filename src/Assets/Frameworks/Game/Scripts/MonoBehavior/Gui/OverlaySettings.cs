/*
 * Drives the settings overlay. Awake sets the volume slider from the audio listener, and each
 * slider change writes the value back, so the two stay in step. Opening and closing each spin the
 * settings icon a full turn before the base overlay animation runs. Restoring purchases shows a
 * loading overlay until the shop raises its restore-done event, and resetting progress opens a
 * hold-to-confirm overlay whose hold calls the progress reset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OverlaySettings : Overlay {

	public Graphic settingsIcon;
	/// <summary>
	/// Loading overlay shown during a restore, or null when none; OpenLoading and CloseLoading
	/// check it so each acts at most once per restore.
	/// </summary>
	private OverlayLoading _overlayLoading;
	
	[SerializeField]
	private Slider _volumeSlider;
	
	public override void Awake() {
		base.Awake();
		_volumeSlider.value = MainAudioListener.script.GetVolume();
	}

	public override void animateOpen() {
		// LocalAxisAdd turns the icon -360 degrees relative to its current angle, over twice the
		// open time.
		settingsIcon.transform.DOLocalRotate(new Vector3(0, 0, -360), showTime * 2, RotateMode.LocalAxisAdd);
		base.animateOpen();
	}
	
	public override void animateClose() {
		settingsIcon.transform.DOLocalRotate(new Vector3(0, 0, 360), hideTime, RotateMode.LocalAxisAdd);
		base.animateClose();
	}
	
	private void OpenLoading() {
		if (_overlayLoading != null) return;
		_overlayLoading = OverlayManager.script.GetOverlay<OverlayLoading>();
		OverlayManager.script.AddOverlay(_overlayLoading, false);
	}

	private void CloseLoading() {
		if (_overlayLoading == null) return;
		_overlayLoading.close();
		_overlayLoading = null;
	}

	public void onRestorePurchase() {
		OpenLoading();
		// Subscribing before RestoreProducts means a completion raised during that call is still
		// caught.
		ShopManager.script.system.onRestoreDone += OnRestoreDone;
		ShopManager.script.system.RestoreProducts();
	}

	private void OnRestoreDone() {
		// Unsubscribing here makes the handler fire once per restore request.
		ShopManager.script.system.onRestoreDone -= OnRestoreDone;
		CloseLoading();
	}

	public void onResetProgress() {
		OverlayHoldConfirm overlay = OverlayManager.script.GetOverlay<OverlayHoldConfirm>();
		overlay.SetContent("RESET PROGRESS", "Warning, you will lose ALL progress!\nHold reset for 5 seconds.");
		overlay.SetConfirmText("RESET");
		overlay.button.holdClick.AddListener(ProgressManager.script.resetProgress);
		OverlayManager.script.AddOverlay(overlay, false);
	}

	public void onVolumeSlider() {
		Debug.Log("VOLUME SLIDER " + _volumeSlider.value);
		MainAudioListener.script.SetVolume(_volumeSlider.value);
	}

}
