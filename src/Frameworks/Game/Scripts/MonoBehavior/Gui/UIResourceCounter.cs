/*
 * Shows an integer in a Text and animates changes by counting up or down to the new amount over
 * changeTime.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIResourceCounter : MonoBehaviour {

	public Text text;
	public float changeTime = 0.5f;

	protected int _currentAmount;

	public void Start() {
		UpdateCount();
	}

	public void UpdateCount() {
		text.text = _currentAmount.ToString();
	}

	public void AnimateChange(int amount) {
		// Each step rounds the tweened float, so the label only ever shows whole numbers.
		DOTween.To(() => (float)_currentAmount, x => { _currentAmount = Mathf.RoundToInt(x); UpdateCount(); }, amount, changeTime);
	}

}
