/*
 * Shows the stamina count and a radial refill timer, updating both on every stamina change. Once
 * the shop reports "eternal_energy" owned, the count and timer are hidden and replaced by one
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStaminaDisplay : UIResourceCounter {

	[SerializeField]
	private Image _eternalEnergy;
	
	[SerializeField]
	private Image _retentionTimer;
	
	/// <summary>
	/// Set once the purchase is seen; from then on CheckTimer never starts polling again.
	/// </summary>
	private bool _paidUser;

	// initialize object with stamina representation
	public new void Start() {
		StaminaManager.script.onStaminaChange += onChange;
		_currentAmount = StaminaManager.script.Stamina;
		UpdateCount();

		ShopManager.script.system.onInventoryLoaded += OnShopReady;
		ShopManager.script.system.onPurchaseDone += OnPurchaseDone;

		CheckTimer();
	}

	private void OnShopReady() {
		ShopManager.script.system.onInventoryLoaded -= OnShopReady;
		if (ShopManager.script.system.owns("eternal_energy")) HasBoughtTheGame();
	}

	private void OnPurchaseDone() {
		if (ShopManager.script.system.owns("eternal_energy")) HasBoughtTheGame();
	}

	private void HasBoughtTheGame() {
		ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
		CancelInvoke("updateTimerIcon");
		_paidUser = true;
		_eternalEnergy.gameObject.SetActive(true);
		text.gameObject.SetActive(false);
		_retentionTimer.gameObject.SetActive(false);
	}

	private void CheckTimer() {
		CancelInvoke("updateTimerIcon");
		if (!StaminaManager.script.IsFull() && !_paidUser) {
			// Polls every 5 seconds, with the first call at once; the CancelInvoke above keeps
			// repeated calls from stacking.
			InvokeRepeating("updateTimerIcon", 0, 5);
		} else {
			_retentionTimer.fillAmount = 1;
		}
	}

	private void onChange(int currStamina) {
		AnimateChange(currStamina);
		CheckTimer();
	}

	public void OnDestroy() {
		StaminaManager.script.onStaminaChange -= onChange;
		ShopManager.script.system.onInventoryLoaded -= OnShopReady;
		ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
	}

	public void updateTimerIcon() {
		// Fill is the elapsed share of the refill interval. With an interval of 600 and 150
		// seconds left, 1 - 150/600 = 0.75.
		float percent = 1 - (float)Retention.script.GetSecondsLeft() / (float)Retention.script.GetRetentionLightningsInterval();
		_retentionTimer.fillAmount = percent;
	}

}
