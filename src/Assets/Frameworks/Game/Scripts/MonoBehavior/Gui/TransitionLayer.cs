/*
 * Animates the sprite material's "_Cutoff" value. The ratio property writes straight into the
 * material. Cover tweens it to 0 and reveal tweens it to 1, both with sine easing and with speed
 * used as the duration.
 */
using UnityEngine;
using DG.Tweening;

public class TransitionLayer : MonoBehaviour {
	
	private float _ratio;
	private Material _mat;

	public void Awake() {
		_mat = GetComponent<SpriteRenderer>().material;
		// Starts at 1, the same value reveal ends on.
		ratio = 1;
	}

	public void Start() {

	}
    
	public void cover(float speed) {
		DOTween.To(() => { return ratio; }, x => { ratio = x; }, 0, speed).SetEase(Ease.InOutSine);
	}

	public void reveal(float speed) {
		DOTween.To(() => { return ratio; }, x => { ratio = x; }, 1, speed).SetEase(Ease.InOutSine);
	}

	public float ratio {
		get {
			return _ratio;
		}
		set {
			_ratio = value;
			updateToRatio();
		}
	}

	private void updateToRatio() {
		_mat.SetFloat("_Cutoff", _ratio);
	}

}
