/*
 * Drives the HUD, its overlays and the stamina, price and counter widgets through a simulated
 * engine loop, then checks what they show. The constructor resets EngineLoop before each test. Hud
 * then builds a scene with GameScene.Build and starts recording later scene loads into loads. Time
 * moves only through EngineLoop.Step and EngineLoop.Run, so each timing assertion depends on the
 * durations passed there. Widgets are made with New and Child, and Set assigns fields named by
 * string, such as _retentionTimer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class HudTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset and the fields below start fresh
	/// every time.
	/// </summary>
	public HudTests() { EngineLoop.Reset(); }

	static T Find<T>() { return Object.FindObjectOfType<T>(); }

	GameScene s;
	/// <summary>
	/// Lists only the scene loads made after Hud subscribes; the load done inside Build is not in
	/// it.
	/// </summary>
	List<string> loads = new List<string>();

	// The kept managers and the HUD with the scene loaded; the scene loads after it are listed.
	UIBasicStats Hud(string scene) {
		s = Build(scene);
		// Subscribing after Build keeps the initial load out of loads, which is why the restart
		// test expects exactly one entry.
		EngineLoop.onSceneLoad += loads.Add;
		return s.hud;
	}

	/// <summary>
	/// Makes a Text showing the placeholder "..." with a UITextToIAPPrice that is expected to
	/// replace it with the store price for shopId, upper-cased when toUpper is set.
	/// </summary>
	static Text Price(string shopId, bool toUpper) {
		return New<Text>(t => {
			t.text = "...";
			UITextToIAPPrice p = t.gameObject.AddComponent<UITextToIAPPrice>();
			p.shopId = shopId;
			p.toUpper = toUpper;
		});
	}

	[Fact]
	public void HudHandlersOpenOverlaysRestartAndGoBack() {
		UIBasicStats hud = Hud("level1");
		EngineLoop.Step();
		hud.onCoinsClick();
		hud.onSettingsClick();
		hud.onStaminaClick();
		hud.onObjectivesClick();
		// The coins, settings and stamina handlers must each leave their overlay in the scene. The
		// objectives overlay is checked by its texts instead.
		Assert.All(new Object[] { Find<OverlayCoinIAP>(), Find<OverlaySettings>(), Find<OverlayEnergy>() }, Assert.NotNull);
		Assert.Equal("QUESTS", Find<OverlayObjective>().title.text);
		// With no quest cleared, the count reads 0 in the plural form; the last test covers the
		// singular at 1.
		Assert.StartsWith("You have cleared 0 quests,", Find<OverlayObjective>().content.text);
		hud.onRestart();
		// After a restart, stamina is expected at 4, and the only recorded load is the reload of
		// level1.
		Assert.Equal(4, StaminaManager.script.Stamina);
		Assert.Equal(new[] { "level1" }, loads);
		hud.useBackButton();
		// With no back destination set, the back button leads from a level to the level selector.
		Assert.Equal("levelselector", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsTurnIconKeepVolumeRestoreAndResetProgress() {
		UIBasicStats hud = Hud("levelselector");
		// The volume is set before the overlay opens, so the slider is expected to start at 0.4.
		MainAudioListener.script.SetVolume(0.4f);
		ProgressManager.script.objectiveProgress.clearObjective("level1", "a");
		EngineLoop.Step();
		hud.onSettingsClick();
		OverlaySettings settings = Find<OverlaySettings>();
		Slider slider = settings.GetComponentInChildren<Slider>();
		Assert.Equal(0.4f, slider.value);
		EngineLoop.Run(0.3f);
		// After 0.3 s the settings icon must have turned at least 10 degrees in either direction,
		// so its z angle lies between 10 and 350.
		Assert.InRange(settings.settingsIcon.transform.localEulerAngles.z, 10f, 350f);
		slider.value = 0.7f;
		settings.onVolumeSlider();
		// Forcing the listener to 1 and then adding a new MainAudioListener should bring back 0.7,
		// which shows the slider value was saved and is reapplied.
		AudioListener.volume = 1f;
		new GameObject("listener").AddComponent<MainAudioListener>();
		Assert.Equal(0.7f, AudioListener.volume);
		settings.onRestorePurchase();
		// Restoring purchases shows a loading overlay that has to be gone again within 0.5 s.
		Assert.NotNull(Find<OverlayLoading>());
		EngineLoop.Run(0.5f);
		Assert.Null(Find<OverlayLoading>());
		settings.onResetProgress();
		OverlayHoldConfirm hold = Find<OverlayHoldConfirm>();
		Assert.Equal("RESET PROGRESS", hold.title.text);
		Assert.StartsWith("Warning", hold.content.text);
		Assert.Equal("RESET", hold.confirmText.text);
		// Pressing with null starts the hold. The reset must not have happened at 4.9 s but must
		// have happened by 5.1 s, which bounds the hold time.
		hold.button.OnPointerDown(null);
		EngineLoop.Run(4.9f);
		Assert.Equal(1, ProgressManager.script.objectiveProgress.numOfClearedObjectives());
		EngineLoop.Run(0.2f);
		Assert.Equal(0, ProgressManager.script.objectiveProgress.numOfClearedObjectives());
		// A confirmed reset ends with a load of the level selector.
		Assert.Equal("levelselector", loads[loads.Count - 1]);
	}

	[Fact]
	public void StaminaDisplayAnimatesRefillsAndShowsEternalEnergy() {
		// With stamina 1 and a retention start 25 s ago, one step is expected to show 3 with the
		// retention timer half full.
		PlayerPrefs.SetInt("stamina", 1);
		PlayerPrefs.SetString("retention_start", System.DateTime.UtcNow.AddSeconds(-25).Ticks.ToString());
		Hud("levelselector");
		Image timer = null, eternal = null;
		// Builds a display whose count text, retention timer and eternal-energy image are wired by
		// field name; timer and eternal always refer to the latest display built.
		System.Func<UIStaminaDisplay> Display = () => New<UIStaminaDisplay>(d => {
			d.text = Child<Text>(d, "count");
			Set(d, "_retentionTimer", timer = Child<Image>(d, "timer"));
			Set(d, "_eternalEnergy", eternal = Child<Image>(d, "eternal"));
			eternal.gameObject.SetActive(false);
		});
		// The first display is destroyed after 0.001 s, so the checks run on a second display that
		// was created while another one still existed.
		Object.Destroy(Display().gameObject, 0.001f);
		UIStaminaDisplay display = Display();
		EngineLoop.Step();
		Assert.Equal("3", display.text.text);
		Assert.Equal(0.5f, timer.fillAmount);
		// Using one stamina has to bring the count to 2 within a second.
		StaminaManager.script.useStamina(Vector2.zero, 1);
		EngineLoop.Run(1f);
		Assert.Equal("2", display.text.text);
		Assert.True(ShopManager.script.system.wasInventoryLoaded() && s.staminaButton.interactable);
		Assert.False(eternal.gameObject.activeSelf);
		// With stamina at 5 and a fresh retention start 25 s back, one step must keep stamina at 5
		// and report 10 seconds left.
		StaminaManager.script.Stamina = 5;
		PlayerPrefs.SetString("retention_start", System.DateTime.UtcNow.AddSeconds(-25).Ticks.ToString());
		EngineLoop.Step();
		Assert.True(Retention.script.GetSecondsLeft() == 10 && StaminaManager.script.Stamina == 5);
		// Eternal energy replaces the count and timer with its own image, disables the stamina
		// button and removes its click animation.
		ShopManager.script.system.GrantForTest("eternal_energy");
		EngineLoop.Step();
		Assert.True(eternal.gameObject.activeSelf);
		Assert.False(display.text.gameObject.activeSelf || timer.gameObject.activeSelf);
		Assert.False(s.staminaButton.interactable);
		Assert.Null(s.staminaButton.GetComponent<UIClickAnimation>());
	}

	[Fact]
	public void PriceTextShowsThePriceOnceInventoryLoadsOrAtOnceAndUnknownIdLeavesIt() {
		Hud("levelselector");
		InAppStore.catalog.Add(new Product("coins_100", "usd 0.99"));
		Text price = Price("coins_100", true);
		// A step of 0.0005 s is too short for the price to appear, so the placeholder stays.
		EngineLoop.Step(0.0005f);
		Assert.Equal("...", price.text);
		EngineLoop.Step();
		Assert.Equal("USD 0.99", price.text);
		// A lower-case request keeps the catalog text as given. An unknown id keeps the
		// placeholder and logs a warning.
		Text lower = Price("coins_100", false), unknown = Price("nope", true);
		EngineLoop.Step();
		Assert.Equal("usd 0.99", lower.text);
		Assert.Equal("...", unknown.text);
		Assert.Contains("Warning: Product was not found, maybe shopId is wrong", Debug.logged);
	}

	[Fact]
	public void OverlaysOpenStackSkipCloseAndShowDeathText() {
		Hud("level1");
		OverlayManager manager = OverlayManager.script;
		OverlaySkip skip = manager.GetOverlay<OverlaySkip>();
		// Adding with false stacks the skip overlay over what is open; within 0.5 s its scale has
		// reached 1.
		manager.AddOverlay(skip, false);
		EngineLoop.Run(0.5f);
		Assert.Equal(1f, skip.transform.localScale.x, 3);
		OverlayDead dead = manager.GetOverlay<OverlayDead>();
		dead.SetDieText(Danger.TYPES.LASER);
		manager.AddOverlay(dead, false);
		Assert.Equal("Fried by a laser!", dead.dieText.text);
		// The overlay added later gets the higher sorting order, and the manager's top order is
		// above both.
		Assert.True(manager.GetSortingOrderForTop() > dead.sortingOrder && dead.sortingOrder > skip.sortingOrder);
		bool skipped = false;
		int closed = 0;
		skip.onLevelSkipped = () => skipped = true;
		skip.onClosed += t => closed++;
		// SkipLevel has to call onLevelSkipped and raise onClosed exactly once. Within 0.5 s the
		// skip overlay is destroyed while the dead overlay stays.
		skip.SkipLevel();
		Assert.True(skipped && closed == 1);
		EngineLoop.Run(0.5f);
		Assert.True(skip == null);
		Assert.False(dead == null);
		// Adding with true removes the dead overlay already open and leaves only the new loading
		// overlay.
		manager.AddOverlay(manager.GetOverlay<OverlayLoading>(), true);
		EngineLoop.Run(0.5f);
		Assert.True(dead == null);
		Assert.NotNull(Find<OverlayLoading>());
	}

	[Fact]
	public void CountersShowObjectivesTimeAndCoins() {
		Hud("levelselector");
		// The objectives display shows the count as soon as it exists and follows a clear without
		// needing a step.
		Text objectives = new GameObject("objectives", typeof(Text), typeof(UIObjectivesDisplay)).GetComponent<Text>();
		Assert.Equal("0", objectives.text);
		ProgressManager.script.objectiveProgress.clearObjective("level1", "a");
		Assert.Equal("1", objectives.text);
		Text time = null;
		// 12.34 seconds is shown with one decimal.
		New<UITimeDisplay>(d => time = Child<Text>(d, "Text")).setTime(12.34f);
		Assert.Equal("12.3s", time.text);
		UICoinsDisplay coins = New<UICoinsDisplay>(c => c.text = Child<Text>(c, "count"));
		EngineLoop.Step();
		Assert.Equal("0", coins.text.text);
		// Counting from 0 to 10: after 0.25 s some value from 1 to 9 shows, and by 0.75 s it shows
		// 10.
		coins.AnimateChange(10);
		EngineLoop.Run(0.25f);
		Assert.InRange(int.Parse(coins.text.text), 1, 9);
		EngineLoop.Run(0.5f);
		Assert.Equal("10", coins.text.text);
	}

	[Fact]
	public void HudElementsFollowEachScreenState() {
		UIBasicStats hud = Hud("levelselector");
		EngineLoop.Step();
		// Visibility of the settings, objectives count, energy and back elements, in that order.
		System.Func<bool[]> shown = () => new[] { hud.settings.gameObject.activeSelf, hud.objectivesCount.gameObject.activeSelf, hud.energy.gameObject.activeSelf, hud.back.gameObject.activeSelf };
		Assert.Equal(new[] { true, true, true, false }, shown());
		ScreenManager.script.gotoScene("level1", true);
		// Moving to a level hides settings and the objectives count and shows back, with no step
		// in between.
		Assert.Equal(new[] { false, false, true, true }, shown());
	}

	[Fact]
	public void QuestsTextIsSingularAtOneAndBackUsesItsDestination() {
		UIBasicStats hud = Hud("level1");
		ProgressManager.script.objectiveProgress.clearObjective("level1", "a");
		EngineLoop.Step();
		hud.onObjectivesClick();
		Assert.StartsWith("You have cleared 1 quest,", Find<OverlayObjective>().content.text);
		// A destination set on the HUD replaces the default target of the back button.
		hud.setBackDestination("level2");
		hud.useBackButton();
		Assert.Equal("level2", Application.loadedLevelName);
	}
}
