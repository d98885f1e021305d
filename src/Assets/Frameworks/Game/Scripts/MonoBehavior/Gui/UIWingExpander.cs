/*
 * After startDelay, a coroutine widens two wing rects frame by frame from their recorded start
 * sizes to endWidth. Contract runs the same coroutine in reverse. The target height comes from the
 * left wing and is used for both wings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIWingExpander : MonoBehaviour {
	public RectTransform leftWing;
	public RectTransform rightWing;
	public float endWidth = 100;
	private Vector2 _leftStartSize;
	private Vector2 _rightStartSize;
	private Vector2 _endSize;

	[Range(0.2f, 3f)]
	public float duration = 0.2f;
	public float startDelay = 1f;
	public AnimationCurve animationCurveIn = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1f);
	public AnimationCurve animationCurveOut = AnimationCurve.EaseInOut(1.0f, 1.0f, 0f, 0f);

	private void Start() {
		_leftStartSize = leftWing.sizeDelta;
		_rightStartSize = rightWing.sizeDelta;
		_endSize = new Vector2(endWidth, leftWing.sizeDelta.y);
		Expand();
	}

	public void Expand() {
		StartCoroutine(Animate());
	}

	IEnumerator Animate(bool reverse = false) {
		float currentAnimationTime = 0;
		yield return new WaitForSeconds(startDelay);
		do {
			// Progress runs from 0 to 1. With duration 0.2 at 60 frames per second, each frame
			// adds about 0.083, so the loop ends after about 12 frames.
			currentAnimationTime += Time.deltaTime / duration;
			if (reverse) {
				// Reverse swaps the lerp ends and uses the In curve, so it moves from the target
				// size back to each start size.
				leftWing.sizeDelta = Vector2.Lerp(_endSize, _leftStartSize, animationCurveIn.Evaluate(currentAnimationTime));
				rightWing.sizeDelta = Vector2.Lerp(_endSize, _rightStartSize, animationCurveIn.Evaluate(currentAnimationTime));
			}
			else {
				leftWing.sizeDelta = Vector2.Lerp(_leftStartSize, _endSize, animationCurveOut.Evaluate(currentAnimationTime));
				rightWing.sizeDelta = Vector2.Lerp(_rightStartSize, _endSize, animationCurveOut.Evaluate(currentAnimationTime));
			}
			yield return null;
		} while (currentAnimationTime < 1);
		yield break;
	}

	public void Contract() {
		StartCoroutine(Animate(true));
	}
}
