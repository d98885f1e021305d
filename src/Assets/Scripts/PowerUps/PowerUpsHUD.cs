/*
 * Runs the fanned-out power-up menu on a camera-space canvas. The expand button toggles the menu.
 * Expanding pauses the game, shows a full-screen background button and tweens a 0..1 ratio up.
 * Collapsing reverses this when the background is tapped, the character is tapped or a power-up is
 * activated. Each ratio change places the buttons along a Bezier path, with each button trailing
 * the one before it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PowerUpsHUD : MonoBehaviour {
	[SerializeField]
	private Button _expandButton;
	[SerializeField]
	private Button _bgButton;
	[SerializeField]
	private Button[] _powerUpButtons;
	[SerializeField]
	private LinePathV2 _path;

	/// <summary>
	/// Built once in Start, in the same order as _powerUpButtons; updateToRatio depends on that
	/// index order.
	/// </summary>
	private RectTransform[] _tranforms;

	private Canvas _canvas;
	private RectTransform _canvasTransform;
	private Camera _cameraUI;

	/// <summary>
	/// Expansion progress, 0 when closed and 1 when fully open, driven only by the tweens through
	/// the ratio property.
	/// </summary>
	private float _ratio = 0;
	private bool _isExpanded = false;

	public void Awake() {
		_canvas = GetComponent<Canvas>();
		_canvas.renderMode = RenderMode.ScreenSpaceCamera;
		_canvasTransform = _canvas.GetComponent<RectTransform> ();

        // In this recording mode the whole HUD is disabled before Start can wire anything up.
        if(ScreenRecordMode.IsOne())
            gameObject.SetActive(false);
    }

	// Use this for initialization
	public void Start () {
		_cameraUI = CameraUtils.findCameraByName("camera-ui");
		this.GetComponent<Canvas>().worldCamera = _cameraUI;

		Character.script.onCharacterTapStart += OnCharacterTapStart;
		PowerUpsManager.script.onPowerUpActivated += OnPowerUpActived;

		_bgButton.gameObject.SetActive(false);

		// All power-up buttons start hidden; updateToRatio shows them only when their own ratio
		// passes 0.02.
		CollectTransforms ();
        _expandButton.onClick.AddListener(OnExpandButtonClick);
        _bgButton.onClick.AddListener(OnBgClick);
	}

	private void CollectTransforms() {
		int count = _powerUpButtons.Length;
		_tranforms = new RectTransform[count];
		for (int i = 0; i < count; i++) {
			Button button = _powerUpButtons [i];
			RectTransform rt = button.GetComponent<RectTransform> ();
			_tranforms [i] = rt;

			rt.gameObject.SetActive (false);
		}
	}

	private void OnCharacterTapStart() {
		Collapse ();
	}

	private void OnPowerUpActived(PowerUp powerUp) {
		Collapse ();
	}

	private void OnBgClick() {
		Collapse ();
	}
		
	public void OnDestroy() {
        _expandButton.onClick.RemoveListener (OnExpandButtonClick);
        _bgButton.onClick.RemoveListener(OnBgClick);

        Character.script.onCharacterTapStart -= OnCharacterTapStart;
        PowerUpsManager.script.onPowerUpActivated -= OnPowerUpActived;
	}

	private void OnExpandButtonClick() {
		if (!_isExpanded) {
			Expand ();
		} else {
			Collapse ();
		}
	}

	private void Expand() {
		// This guard means a second Expand never pauses the game twice.
		if (_isExpanded)
			return;
		_isExpanded = true;
		Pause.script.PauseGame ();

		_bgButton.gameObject.SetActive (true);
		// This tweens the ratio property over 0.5 s, so every step goes through the setter and
		// moves the buttons.
		DOTween.To (() => ratio, x => ratio = x, 1, 0.5f).SetEase (Ease.OutQuart);
	}
		
	private void Collapse() {
        // The guard keeps repeated collapse triggers (tap, activation, background) from resuming
        // the game or restarting the tween.
        if (!_isExpanded)
			return;
        Debug.Log ("PowerUpsHUD.Collapse();");
		_isExpanded = false;
        Debug.Log("PowerUpAnimations.script.IsApplyingPowerUp() : " + PowerUpAnimations.script.IsApplyingPowerUp());
        if(!PowerUpAnimations.script.IsApplyingPowerUp())
            Pause.script.ResumeGame ();

		_bgButton.gameObject.SetActive (false);
		DOTween.To (() => ratio, x => ratio = x, 0, 0.5f).SetEase (Ease.OutQuart);
	}

	public float ratio {
		// Writing the ratio repositions every button at once, which lets DOTween animate the menu
		// through a plain float.
		set { 
			_ratio = value;
			updateToRatio ();
		}

		get {
			return _ratio;
		}
	}

	/// <summary>
	/// Button i uses the ratio minus 0.5/(count-1)*i, so buttons open one after another. With 4
	/// buttons at ratio 1, the buttons sit at 1, 0.833, 0.667 and 0.5. At ratio 0.3 they get 0.3,
	/// 0.133 and -0.033, so the third and fourth stay hidden.
	/// </summary>
	private void updateToRatio() {
		int count = _tranforms.Length;
		RectTransform rt;
		float childRatio;
		float offset = 0.5f;

		for (int i = 0; i < count; i++) {
			rt = _tranforms [i];
			childRatio = _ratio - offset / (count - 1) * i;
            if (childRatio < 0.02f) {
				rt.gameObject.SetActive (false);
			} else {
				rt.gameObject.SetActive (true);

				Vector3 pathPos = _path.getBezier ().getPointAt (childRatio);
				// The path point goes through the UI camera to a 0..1 viewport position.
				// Subtracting half the canvas size then makes it centre-relative. For example, a
				// canvas 1080 wide with vp.x 0.75 gives an anchored x of 270.
				Vector2 vp = _cameraUI.WorldToViewportPoint (pathPos);
				Vector2 pos = new Vector2 (vp.x * _canvasTransform.sizeDelta.x - _canvasTransform.sizeDelta.x * 0.5f, vp.y * _canvasTransform.sizeDelta.y - _canvasTransform.sizeDelta.y * 0.5f);
				rt.anchoredPosition = pos;
			}
		}
	}

}
