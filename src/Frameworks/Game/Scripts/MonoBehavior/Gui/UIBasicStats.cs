/*
 * A persistent HUD singleton: Awake publishes the instance and keeps it across scene loads. Start
 * chooses the visible elements from the current scene and then follows every screen change through
 * setState. setState gives "levelselector" one element set and any other screen name another.
 * Button handlers open overlays or change scenes. Once "eternal_energy" is owned, the stamina
 * button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIBasicStats : UIComponent {
	
	/// <summary>
	/// Values are distinct powers of two, so sets of elements combine with | and are tested with
	/// &amp;.
	/// </summary>
	[Flags]
	public enum ELEMENTS {
		SETTINGS		= 1,
		OBJECTIVES_COUNT	= 2,
		COINS			= 4,
		ENERGY			= 8,
		RESTART			= 16,
		BACK			= 32
	}

	public static UIBasicStats script;
	public RectTransform settings;
	public RectTransform objectivesCount;
	public RectTransform energy;
	public RectTransform back;
	public PrimaryHUDSection topCanvas;
	public PrimaryHUDSection bottomCanvas;

	[SerializeField]
	private Button _buttonStamina;

	private string _backDestination;

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Start() {
		if (ScreenManager.script.isLoadedSceneLevel()) {
			setState("level");
		} else {
			setState("levelselector");
		}
		// Later screen changes pass the new screen name straight into setState.
		ScreenManager.script.onScreenChange += setState;

		// In screen record mode the whole HUD is hidden.
		if (ScreenRecordMode.IsOne()) {
			gameObject.SetActive(false);
		}

		ShopManager.script.system.onInventoryLoaded += OnShopReady;
		ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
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
		_buttonStamina.interactable = false;
		// Removing the click animation leaves the disabled button without that feedback.
		Destroy(_buttonStamina.gameObject.GetComponent<UIClickAnimation>());
	}

	public override void open() {

	}

	public override void close() {
		dispatchOnClosed();
	}

	public void onCoinsClick() {
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayCoinIAP>(), true);
	}

	public void onSettingsClick() {
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlaySettings>(), true);
	}

	public void onStaminaClick() {
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayEnergy>(), false);
	}

	public void onObjectivesClick() {
		OverlayAlert overlayObjective = OverlayManager.script.GetOverlay<OverlayObjective>();
		overlayObjective.title.text = "QUESTS";
		int clearedObjectives = ProgressManager.script.objectiveProgress.numOfClearedObjectives();
		// Uses "quest" for exactly one and "quests" for any other count, including zero.
		overlayObjective.content.text = "You have cleared " + clearedObjectives + " quest" + (clearedObjectives == 1 ? string.Empty : "s") + ",\nuse them to open lock gates.";
		OverlayManager.script.AddOverlay(overlayObjective, false);
	}

	public void onRestart() {
		// Calls useStamina with a force built from a random angle (0 to 360) and a random value (0
		// to 3), plus 1, then reloads the current scene.
		StaminaManager.script.useStamina(MathUtils.getForceFromAngle(UnityEngine.Random.value * 360, UnityEngine.Random.value * 3), 1);
		ScreenManager.script.reloadScene(true);
	}

	public void setBackDestination(string scene) {
		_backDestination = scene;
	}

	public void setState(string state) {
		if (state == "levelselector") {
			setElements(ELEMENTS.SETTINGS | ELEMENTS.OBJECTIVES_COUNT | ELEMENTS.COINS | ELEMENTS.ENERGY);
		} else {
			setElements(ELEMENTS.COINS | ELEMENTS.ENERGY | ELEMENTS.RESTART | ELEMENTS.BACK);
		}
	}

	public void useBackButton() {
		// A null or empty destination falls back to the level selector, so back always has a
		// target.
		string destination = (_backDestination == null || _backDestination == string.Empty) ? "levelselector" : _backDestination;
		ScreenManager.script.gotoScene(destination, true);
	}

	/// <summary>
	/// Each tested flag shows its object when set and hides it otherwise. The level selector mask
	/// is 1|2|4|8 = 15, so settings shows (15 &amp; 1 = 1) and back hides (15 &amp; 32 = 0). The
	/// level mask is 4|8|16|32 = 60, which hides settings and objectives and shows energy and back.
	/// </summary>
	private void setElements(ELEMENTS elements) {
		if ((elements & ELEMENTS.SETTINGS) == ELEMENTS.SETTINGS) {
			settings.gameObject.SetActive(true);
		} else {
			settings.gameObject.SetActive(false);
		}
		
		if ((elements & ELEMENTS.OBJECTIVES_COUNT) == ELEMENTS.OBJECTIVES_COUNT) {
			objectivesCount.gameObject.SetActive(true);
		} else {
			objectivesCount.gameObject.SetActive(false);
		}
		
		if ((elements & ELEMENTS.ENERGY) == ELEMENTS.ENERGY) {
			energy.gameObject.SetActive(true);
		} else {
			energy.gameObject.SetActive(false);
		}
		
		if ((elements & ELEMENTS.BACK) == ELEMENTS.BACK) {
			back.gameObject.SetActive(true);
		} else {
			back.gameObject.SetActive(false);
		}
	}

}
