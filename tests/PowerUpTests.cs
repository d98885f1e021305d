/*
 * Tests the power-up manager, the per-power-up instantiators that play a ray and then an effect,
 * and the HUD that fans power-up buttons along a path. The constructor builds a manager with
 * immortal, distantPickup and coinsx2 assets. Level loads the GameScene level and adds
 * PowerUpAnimations; Instantiator links a power-up to that scene's bunny, so Level must run first.
 * Tap presses Space for one step and releases it on the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class PowerUpTests {
	PowerUpsManager m;
	GameScene s;

	public PowerUpTests() {
		EngineLoop.Reset();
		m = New<PowerUpsManager>(p => {
			p.immortal = Asset("immortal", 3f);
			p.distantPickup = Asset("distantPickup", -1f);
			p.coinsx2 = Asset("coinsx2", 1f);
		});
	}

	/// <summary>
	/// Duration is in seconds. distantPickup's -1 is expected never to run out, as the 30 s check
	/// shows.
	/// </summary>
	static PowerUp Asset(string name, float duration) {
		PowerUp p = ScriptableObject.CreateInstance<PowerUp>();
		p.name = name;
		p.duration = duration;
		return p;
	}

	static bool On(Component c) { return c.gameObject.activeSelf; }
	static bool Paused() { return Pause.script.IsPaused(); }

	/// <summary>
	/// The ray duration is set per instantiator; the ray starts inactive and is shown when its
	/// power-up is applied.
	/// </summary>
	PowerUpInstantiator Instantiator(PowerUp p, float rayTime) {
		return New<PowerUpInstantiator>(i => {
			i.powerUp = p;
			i.character = s.bunny;
			i.effect = Child<PowerUpEffect>(i, "effect");
			(i.powerUpRay = Child<PowerUpRay>(i, "ray")).duration = rayTime;
			i.powerUpRay.gameObject.SetActive(false);
		});
	}

	void Level() {
		s = Load();
		new GameObject("animations").AddComponent<PowerUpAnimations>();
	}

	static void Tap() {
		EngineLoop.SetKey(KeyCode.Space, true);
		EngineLoop.Step();
		EngineLoop.SetKey(KeyCode.Space, false);
		EngineLoop.Step();
	}

	[Fact]
	public void ManagerStartsPowerUpsAndStopsThemByTimeRequestOrLevelLoad() {
		List<string> log = new List<string>();
		m.immortal.onPowerUpActivated += () => log.Add("started");
		m.immortal.onPowerUpStopped += () => log.Add("stopped");
		m.onPowerUpActivated += p => log.Add("+" + p.name);
		m.onPowerUpStopped += p => log.Add("-" + p.name);
		m.activatePowerUp(m.immortal);
		EngineLoop.Run(2.9f);
		Assert.True(m.isPowerUpActive(m.immortal));
		EngineLoop.Run(0.2f);
		m.activatePowerUp(m.immortal);
		// immortal is active at 2.9 s and stopped by 3.1 s. It is then restarted and stopped on
		// request, after which coinsx2 doubles coins until a level load.
		m.stopActivePowerUp(m.immortal);
		m.activatePowerUp(m.coinsx2);
		Assert.Equal(2f, m.getCoinsMultiplier());
		Application.LoadLevel("level2");
		// The level load leaves no power-up active and resets the multiplier to 1.
		Assert.True(m.getActivePowerUps().Count == 0 && m.getCoinsMultiplier() == 1f);
		// For each start or stop, the asset's event comes before the manager's, as the log order
		// shows.
		Assert.Equal("started +immortal stopped -immortal started +immortal stopped -immortal +coinsx2 -coinsx2", string.Join(" ", log));
	}

	[Fact]
	public void ActivePowerUpIsNotRestartedEndlessOneNeverEndsAndOnlyCoinsDouble() {
		int starts = 0;
		m.coinsx2.onPowerUpActivated += () => starts++;
		m.activatePowerUp(m.coinsx2);
		EngineLoop.Run(0.5f);
		// Activating coinsx2 again while it runs neither restarts nor extends it: it still ends by
		// 1.05 s.
		m.activatePowerUp(m.coinsx2);
		EngineLoop.Run(0.55f);
		Assert.True(starts == 1 && !m.isPowerUpActive(m.coinsx2));
		m.activatePowerUp(m.distantPickup);
		EngineLoop.Run(30f);
		Assert.True(m.isPowerUpActive(m.distantPickup) && m.getCoinsMultiplier() == 1f);
	}

	[Fact]
	public void InstantiatorShowsRayTurnsEffectOnAndOffAndPassesTheExit() {
		Level();
		PowerUpInstantiator a = Instantiator(m.immortal, 0.5f), b = Instantiator(m.distantPickup, 0.8f);
		EngineLoop.Run(1.05f);
		Tap();
		Pause.script.PauseGame();
		m.activatePowerUp(m.immortal);
		m.activatePowerUp(m.distantPickup);
		// The game is paused when both power-ups start; the immortal ray shows while a power-up is
		// being applied.
		Assert.True(On(a.powerUpRay) && PowerUpAnimations.script.IsApplyingPowerUp());
		EngineLoop.Run(0.6f);
		// At 0.6 s the 0.5 s ray is over and its effect not yet on, but the pause remains while
		// the 0.8 s ray runs.
		Assert.True(!On(a.powerUpRay) && !On(a.effect) && Paused());
		EngineLoop.Run(0.3f);
		// By 0.9 s every ray has ended, the pause is lifted and the effects are on by 1.1 s.
		Assert.False(Paused() || PowerUpAnimations.script.IsApplyingPowerUp());
		EngineLoop.Run(0.2f);
		Assert.True(On(a.effect) && On(b.effect));
		m.stopActivePowerUp(m.immortal);
		m.activatePowerUp(m.immortal);
		EngineLoop.Run(0.3f);
		// Stopping, restarting and stopping again within 0.3 s must leave the immortal effect off
		// a second later.
		m.stopActivePowerUp(m.immortal);
		EngineLoop.Run(1f);
		Assert.False(On(a.effect));
		// Reaching the exit turns off the distantPickup effect while the manager keeps the
		// power-up active.
		s.bunny.transform.position = s.exit.transform.position;
		EngineLoop.Run(0.1f);
		Assert.True(!On(b.effect) && m.isPowerUpActive(m.distantPickup));
	}

	[Fact]
	public void HudExpandsButtonsAlongThePathAndCollapses() {
		Level();
		PowerUpInstantiator coins = Instantiator(m.coinsx2, 0.5f);
		Instantiator(m.immortal, 0.5f);
		new GameObject("camera-ui").AddComponent<Camera>();
		GameObject h = new GameObject("hud");
		h.SetActive(false);
		// The expected button positions below follow from this 1600 by 900 size and the path
		// points set next.
		h.AddComponent<RectTransform>().sizeDelta = new Vector2(1600f, 900f);
		h.AddComponent<Canvas>();
		PowerUpsHUD hud = h.AddComponent<PowerUpsHUD>();
		// Every child is named "o"; only the variables holding them tell them apart.
		Button expand = Child<Button>(h, "o"), bg = Child<Button>(h, "o");
		RectTransform[] rts = { Child<RectTransform>(h, "o"), Child<RectTransform>(h, "o") };
		LinePathV2 path = h.AddComponent<LinePathV2>();
		path.controlPoints = new[] { Child<Transform>(h, "o"), Child<Transform>(h, "o"), Child<Transform>(h, "o") };
		path.controlPoints[1].position = new Vector3(4f, 0f);
		path.controlPoints[2].position = new Vector3(4f, 4f);
		Set(hud, "_expandButton", expand);
		Set(hud, "_bgButton", bg);
		Set(hud, "_path", path);
		Set(hud, "_powerUpButtons", new[] { rts[0].gameObject.AddComponent<Button>(), rts[1].gameObject.AddComponent<Button>() });
		// The HUD stays inactive until all of its private fields are set.
		h.SetActive(true);
		EngineLoop.Run(1.05f);

		expand.onClick.Invoke();
		Assert.True(Paused() && On(bg));
		EngineLoop.Run(0.5f);
		// Expanding pauses the game and shows the background; within 0.5 s each button sits at its
		// path position.
		Assert.True(rts[0].anchoredPosition == new Vector2(360f, 360f) && rts[1].anchoredPosition == new Vector2(270f, 90f));
		expand.onClick.Invoke();
		Assert.False(Paused() || On(bg));
		EngineLoop.Run(0.5f);
		Assert.False(On(rts[0]) || On(rts[1]));
		expand.onClick.Invoke();
		// A background click collapses the buttons just as a second expand click does.
		bg.onClick.Invoke();
		Assert.False(Paused() || On(bg));

		m.activatePowerUp(m.immortal);
		expand.onClick.Invoke();
		EngineLoop.Run(0.6f);
		// With immortal already active, expanding opens without pausing, and a tap closes it.
		Assert.True(!Paused() && On(bg));
		Tap();
		Assert.False(On(bg));
		expand.onClick.Invoke();
		m.activatePowerUp(m.coinsx2);
		// Activating coinsx2 while expanded collapses the buttons at once; the pause lasts while
		// its instantiator applies it and ends within 0.6 s.
		Assert.True(Paused() && coins.IsApplying() && !On(bg));
		EngineLoop.Run(0.6f);
		Assert.False(Paused());
	}
}
