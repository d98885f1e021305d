/*
 * Builds small hierarchies by hand and checks how the level selector gates, lock gate, gate walls,
 * lock line, laser and several small visual components behave over simulated time. The constructor
 * resets EngineLoop and creates an inactive root. The helpers Go and Add hang new objects under
 * it, and tests fill their fields directly or through Set. A test calls root.SetActive(true) only
 * once everything is wired, then steps time with Step and Run or presses keys with SetKey. The
 * transform asserts use Z, X and Near to compare with tolerance.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;
using static GameScene;

public class GateLaserTests {
	/// <summary>
	/// Stays inactive while components are added and wired; each test activates it when it is done.
	/// Selector replaces it with a fresh object.
	/// </summary>
	GameObject root;

	public GateLaserTests() {
		EngineLoop.Reset();
		root = new GameObject("scene");
		root.SetActive(false);
	}

	/// <summary>
	/// parent is tested with Unity's Object truth test, so a null parent places the object under
	/// root's transform.
	/// </summary>
	GameObject Go(Component parent = null, string name = "o") { return Obj(name, parent ? parent : root.transform); }

	/// <summary>
	/// Every call makes a new child object holding only T, so components added together share an
	/// object only through AddComponent on the result.
	/// </summary>
	T Add<T>(Component parent = null, string name = "o") where T : Component { return Go(parent, name).AddComponent<T>(); }
	/// <summary>
	/// Maps localEulerAngles.z from 0..360 into -180..180 so small tilts either way compare as
	/// small numbers; for example 350 gives (530 % 360) - 180 = -10.
	/// </summary>
	static float Z(Component c) { return (c.transform.localEulerAngles.z + 180f) % 360f - 180f; }
	static float X(Component c) { return c.transform.localScale.x; }
	/// <summary>
	/// Fails when p is 0.001 or more away from (x, y, 0); the message is p's own text, rounded to
	/// one decimal.
	/// </summary>
	static void Near(float x, float y, Vector3 p) { Assert.True(Vector3.Distance(new Vector3(x, y), p) < 0.001f, p.ToString()); }

	/// <summary>
	/// Gives the wall one container holding two pieces, at x -1 and x +1; the chained assignment
	/// sets b first and then a to its negation. The container gets an ease-in-out curve from 0 to 1
	/// and is set as the only container on the wall's LockGateWall. The +1 piece is returned
	/// because it is the one the tests measure.
	/// </summary>
	Transform Wall(LSLockItemWall wall) {
		LockGateWallContainer c = Add<LockGateWallContainer>(wall);
		Transform a = Go(c).transform, b = Go(c).transform;
		a.localPosition = -(b.localPosition = Vector3.right);
		Set(c, "_wallPiece", new[] { a, b });
		Set(c, "_stretchCurve", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));
		Set(wall.GetComponent<LockGateWall>(), "_lockGateWallContainer", new[] { c });
		return b;
	}

	/// <summary>
	/// Set by Gate to the top wall's +1 piece; LockGateShowsItsStatesAndPlaysTheUnlock reads it
	/// after building its gate.
	/// </summary>
	Transform piece;

	/// <summary>
	/// Fills every field of a LockGateVisual. The lock icon sits one unit up inside the lock
	/// container. Both blocks get a SpriteRenderer and a SoarEffect, and each wall is built by
	/// Wall. The constant particles start inactive, so the unlock is what turns them on.
	/// </summary>
	LockGateVisual Gate() {
		LockGateVisual gate = Add<LockGateVisual>();
		gate.text = Add<TextMesh>();
		gate.lockContainer = Go();
		gate.unlockContainer = Go();
		(gate.lockedIcon = Add<SpriteRenderer>(gate.lockContainer.transform, "LockIcon")).transform.localPosition = Vector3.up;
		gate.topBlock = Add<SpriteRenderer>().gameObject.AddComponent<SoarEffect>().transform;
		gate.bottomBlock = Add<SoarEffect>().transform;
		gate.bottomBlock.gameObject.AddComponent<SpriteRenderer>();
		piece = Wall(gate.topWall = Add<LSLockItemWall>());
		Wall(gate.bottomWall = Add<LSLockItemWall>());
		gate.burstParticles = Add<ParticleSystem>();
		(gate.constantParticles = Add<ParticleSystem>()).gameObject.SetActive(false);
		return gate;
	}

	// The level selector as its scene holds it: the camera and two gates that ask for one and for three quests.
	LSLockItem[] Selector() {
		// Because root is replaced here, the gates go under a new object; the constructor's root
		// stays inactive and unused. Each gate gets lockId i and asks for 1 + 2i quests, that is 1
		// and 3, and activating the new root at the end brings them all up together.
		root = Obj("selector");
		Add<ProCamera2D>().gameObject.AddComponent<ProCamera2DShake>();
		LSLockItem[] items = { Add<LSLockItem>(), Add<LSLockItem>() };
		for (int i = 0; i < 2; i++) {
			items[i].lockId = i;
			items[i].objectivesToOpen = 1 + 2 * i;
			items[i].visual = Gate();
		}
		root.SetActive(true);
		return items;
	}

	/// <summary>
	/// One objective is cleared before the gates exist. After a step, the second gate must show 2
	/// (3 asked, 1 cleared) while the first one animates. Three seconds later the first gate is
	/// stored as opened with its lock hidden, and the second gate is idle. Each later load of
	/// "levelselector" rebuilds the gates through onSceneLoad and counts the load.
	/// </summary>
	[Fact]
	public void SelectorGatesAskForQuestsOpenOnceAndRelockOnReset() {
		Build("levelselector");
		ObjectiveProgress progress = ProgressManager.script.objectiveProgress;
		progress.clearObjective(Level, "coins");
		LSLockItem[] gates = Selector();
		int selectors = 0;
		EngineLoop.onSceneLoad += name => { if (name == "levelselector") { selectors++; gates = Selector(); } };
		EngineLoop.Step();
		Assert.True(gates[1].visual.text.text == "2" && gates[0].visual.IsAnimating());
		EngineLoop.Run(3f);
		Assert.True(progress.isGateOpened(0) && !gates[0].visual.lockContainer.activeSelf && !gates[1].visual.IsAnimating());
		Application.LoadLevel("levelselector");
		EngineLoop.Step();
		// On a reload the opened gate must already be open and must not play its unlock again.
		Assert.True(!gates[0].visual.lockContainer.activeSelf && !gates[0].visual.IsAnimating());
		Application.LoadLevel(Level);
		Application.LoadLevel("levelselector");
		EngineLoop.Step();
		LockGateVisual shown = gates[0].visual;
		ProgressManager.script.resetProgress();
		// shown holds the gate from before resetProgress, and that gate must be locked again.
		// selectors being 3 counts the two loads above plus one more during resetProgress.
		Assert.True(shown.lockContainer.activeSelf && !shown.unlockContainer.activeSelf && !progress.isGateOpened(0) && selectors == 3);
	}

	/// <summary>
	/// SetUnlocked hides the count and drops the icon to 0; SetLocked brings back "7" and the
	/// raised icon.
	/// </summary>
	[Fact]
	public void LockGateShowsItsStatesAndPlaysTheUnlock() {
		AudioSource sound = Add<AudioSource>(Add<SoundEffects>(), "gate-open");
		ProCamera2DShake shake = Add<ProCamera2D>().gameObject.AddComponent<ProCamera2DShake>();
		LockGateVisual gate = Gate();
		SpriteRenderer top = gate.topBlock.GetComponent<SpriteRenderer>();
		root.SetActive(true);

		gate.SetAmount(7);
		gate.SetUnlocked();
		Assert.True(!gate.text.gameObject.activeSelf && gate.lockedIcon.transform.localPosition == Vector3.zero);
		gate.SetLocked();
		Assert.True(gate.text.gameObject.activeSelf && gate.text.text == "7" && gate.lockedIcon.transform.localPosition.y == 1f);
		int done = 0;
		gate.onUnlockAnimationComplete += () => done++;
		gate.Unlock();
		// After 0.5 s the +1 wall piece has moved inward past 0.5 and stretched wider. At 2.1 s
		// the sound, burst particles and one camera shake have happened, and the top block has
		// stopped soaring at x scale 1.4. At 2.6 s the callback has fired once and the block and
		// icon have faded out, with the block above y 3.8.
		EngineLoop.Run(0.5f);
		Assert.True(piece.localPosition.x < 0.5f && X(piece) > 1f);
		EngineLoop.Run(1.6f);
		Assert.True(sound.isPlaying && gate.burstParticles.isPlaying && gate.constantParticles.gameObject.activeSelf && shake.shakes == 1);
		Assert.True(gate.IsAnimating() && !top.GetComponent<SoarEffect>().enabled && X(top) == 1.4f);
		EngineLoop.Run(0.5f);
		Assert.True(done == 1 && !gate.IsAnimating() && top.color.a == 0f && gate.lockedIcon.color.a == 0f && top.transform.position.y > 3.8f);
		gate.SetCleared();
		Assert.True(gate.unlockContainer.activeSelf && !gate.lockContainer.activeSelf);
	}

	/// <summary>
	/// Pressing T starts the same stretch as the unlock, and about 2.2 s later the piece is back
	/// between 0.95 and 1. T is never released; a single step with Y puts the piece back exactly.
	/// The lock line must sway yet stay within its 10 degrees, and Hide(0.1) flattens its y scale
	/// to 0 within 0.35 s.
	/// </summary>
	[Fact]
	public void WallStretchesOnTResetsOnYAndLockLineSwaysThenHides() {
		Transform piece = Wall(Add<LSLockItemWall>());
		LockLine line = Add<LockLine>();
		line.speed = 2f;
		line.rotationAmount = 10f;
		root.SetActive(true);
		EngineLoop.SetKey(KeyCode.T, true);
		EngineLoop.Run(0.5f);
		Assert.True(piece.localPosition.x < 0.5f && X(piece) > 1f);
		EngineLoop.Run(1.7f);
		Assert.InRange(piece.localPosition.x, 0.95f, 1f);
		EngineLoop.SetKey(KeyCode.Y, true);
		EngineLoop.Step();
		Assert.True(piece.localPosition == Vector3.right && piece.localScale == Vector3.one);
		float z = Z(line);
		EngineLoop.Run(0.3f);
		Assert.True(z != Z(line) && Mathf.Abs(Z(line)) <= 10f);
		line.Hide(0.1f);
		EngineLoop.Run(0.35f);
		Assert.Equal(0f, line.transform.localScale.y, 3);
	}

	/// <summary>
	/// Builds one laser end with its arcs, its center (off and on containers plus ambient glow) and
	/// its beam, all hooked to laser. The beam sprite is 100 by 10 pixels at 100 pixels per unit,
	/// so it is 1 by 0.1 units, and the beam's x scale reads directly as its length. The end block
	/// is built reversed, so its scale comes out negative.
	/// </summary>
	LaserEnd End(Laser laser, bool reversed) {
		LaserEnd end = Add<LaserEnd>();
		end.arc = Add<SpriteRenderer>(end);
		end.arcDetails = Add<SpriteRenderer>(end);
		end.onColor = Color.red;
		LaserCenter center = end.center = Add<LaserCenter>(end);
		center.offContainer = Go(end);
		center.onContainer = Go(end);
		center.ambient = Add<SpriteRenderer>(end).gameObject.AddComponent<LaserAmbient>();
		LaserBeam beam = end.beam = center.beam = Add<LaserBeam>(end);
		Set(beam, "_laser", laser);
		beam.reversed = reversed;
		(beam.beam = Add<SpriteRenderer>(beam)).sprite = Sprite.Create(new Texture2D(100, 10), new Rect(0, 0, 100, 10), new Vector2(0.5f, 0.5f), 100f);
		beam.glowyParticles = Add<ParticleSystem>(end);
		beam.sparks = Add<ParticleSystem>(end);
		beam.laserOffshoot = Add<ParticleSystem>(end);
		return end;
	}

	/// <summary>
	/// The laser runs from x -2 to x 2, a length of 4, with its trigger collider on layer 9. The
	/// rock is a kinematic 0.5 by 0.5 box on layer 8, parked at y 5 clear of the beam. After the
	/// first step the start block must sit on laser.start with no turn, and the end block must face
	/// the other way at about 180 degrees.
	/// </summary>
	[Fact]
	public void LaserTurnsOnAndOffAndObstaclesCutItsBeams() {
		Laser laser = Add<Laser>();
		LaserVisual visual = laser.gameObject.AddComponent<LaserVisual>();
		(laser.start = Go(laser).transform).position = new Vector3(-2f, 0f);
		(laser.end = Go(laser).transform).position = new Vector3(2f, 0f);
		(laser.collider = Add<BoxCollider2D>(laser)).isTrigger = true;
		laser.collider.gameObject.layer = 9;
		laser.collider.gameObject.AddComponent<LaserTriggerCollider>().laser = laser;
		LaserEnd s = visual.startBlock = End(laser, false), e = visual.endBlock = End(laser, true);
		AudioSource sound = Add<AudioSource>();
		Set(visual, "_beamSound", sound);
		Rigidbody2D rock = Add<Rigidbody2D>();
		rock.isKinematic = true;
		rock.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		rock.gameObject.layer = 8;
		rock.transform.position = new Vector3(1f, 5f);
		root.SetActive(true);
		EngineLoop.Step();
		Assert.True(s.transform.position == laser.start.position && Z(s) == 0f && Mathf.Abs(Z(e)) > 179.9f);

		// TurnOn is checked at once for sound, particles and containers. After 0.3 s both beams
		// have grown to the full 4 units, sparks are stopped, and the end arc has taken onColor.
		visual.TurnOn();
		Assert.True(sound.isPlaying && s.beam.sparks.isPlaying && e.beam.glowyParticles.isPlaying && s.center.onContainer.activeSelf && !e.center.offContainer.activeSelf);
		EngineLoop.Run(0.3f);
		Assert.True(X(s.beam.beam) == 4f && X(e.beam.beam) == -4f && !s.beam.sparks.isPlaying && e.arc.color.Equals(Color.red));
		// With the rock at y 0 the start beam reaches -2 + 2.76 = 0.76 and the end beam 2 - 0.76 =
		// 1.24, each 0.01 short of the rock's faces at 0.75 and 1.25. Clear beams reach 0.01 past
		// the middle from both sides. At y 0.3 and y 5 the assertions expect the beams to be
		// clear.
		float[] cut = { 2.76f, -0.76f }, clear = { 2.01f, -2.01f };
		foreach (var step in new[] { (0f, cut), (0.3f, clear), (0f, cut), (5f, clear) }) {
			rock.transform.position = new Vector3(1f, step.Item1);
			EngineLoop.Run(0.05f);
			Assert.Equal(step.Item2[0], X(s.beam.beam), 3);
			Assert.Equal(step.Item2[1], X(e.beam.beam), 3);
			// step.Item2 == cut compares array references, so the end sparks must play exactly on
			// the blocked steps.
			Assert.Equal(step.Item2 == cut, e.beam.sparks.isPlaying);
		}
		visual.TurnOff();
		Assert.False(sound.isPlaying || e.beam.laserOffshoot.isPlaying || s.center.onContainer.activeSelf);
		EngineLoop.Run(0.3f);
		Assert.True(X(e.beam.beam) == 0f && s.arc.color.a == 0f && e.center.ambient.GetComponent<SpriteRenderer>().color.a == 0f);

		// ToggleOn brings the spikes to x scale 1 with particles playing within 0.45 s, and
		// ToggleOff brings them to 0.5 with particles stopped within 0.35 s; a length of 4 must
		// give a particle lifetime of 0.8.
		LaserCap cap = Add<LaserCap>();
		cap.detail = Add<SpriteRenderer>(cap);
		cap.spikes = Add<SpriteRenderer>(cap);
		cap.cap = Add<SpriteRenderer>(cap);
		cap.particles = Add<ParticleSystem>(cap);
		cap.ToggleOn();
		EngineLoop.Run(0.45f);
		Assert.True(cap.particles.isPlaying && X(cap.spikes) == 1f);
		cap.ToggleOff();
		EngineLoop.Run(0.35f);
		Assert.True(!cap.particles.isPlaying && X(cap.spikes) == 0.5f);
		cap.UpdateParticleSystemLength(4f);
		Assert.Equal(0.8f, cap.particles.startLifetime, 3);
	}

	/// <summary>
	/// Puts the LineRenderer and BezierCircleRender on one object, with end points at x -1 and x
	/// +1, so the circle has radius 1 around the origin. Nothing runs until the test activates
	/// root.
	/// </summary>
	BezierCircleRender Circle(int quality) {
		BezierCircleRender circle = Add<LineRenderer>().gameObject.AddComponent<BezierCircleRender>();
		(circle.startPoint = Go().transform).position = -Vector3.right;
		(circle.endPoint = Go().transform).position = Vector3.right;
		circle.quality = quality;
		circle.dynamicProperties = true;
		return circle;
	}

	/// <summary>
	/// Each small component is wired before root wakes; the asserts then run in the order their
	/// timings allow.
	/// </summary>
	[Fact]
	public void SmallVisualPartsDoTheirJobs() {
		TransitionLayer layer = Add<SpriteRenderer>().gameObject.AddComponent<TransitionLayer>();
		UIWingExpander wings = Add<UIWingExpander>();
		(wings.leftWing = Add<RectTransform>()).sizeDelta = (wings.rightWing = Add<RectTransform>()).sizeDelta = new Vector2(10f, 20f);
		BezierCircleRender circle = Circle(5);
		Canvas canvas = Add<Canvas>();
		canvas.sortingOrder = 5;
		SpriteRenderer front = Add<SpriteRenderer>(canvas);
		MeshMaterialColor mesh = Add<MeshMaterialColor>();
		Renderer meshRenderer = mesh.GetComponent<MeshRenderer>();
		meshRenderer.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		mesh.tintColor = Color.red;
		LoadingIcon icon = Add<LoadingIcon>();
		GameObject copy = new GameObject("copy");
		EngineLoop.MakePrefab(copy);
		Add<InstantiateTest>().go = copy;
		root.SetActive(true);

		// This first read makes the renderer's own copy. Afterwards, both material and
		// sharedMaterial return that same copy, so mat sees whatever TransitionLayer writes
		// through either.
		Material mat = layer.GetComponent<SpriteRenderer>().material;
		layer.cover(0.5f);
		EngineLoop.Run(0.5f);
		Assert.Equal(0f, mat.GetFloat("_Cutoff"), 3);
		layer.reveal(0.5f);
		EngineLoop.Run(0.9f);
		// By 1.4 s after activation the reveal has set _Cutoff to 1 and the right wing has widened
		// from 10 to 100. Contract brings the left wing back to 10 within 1.3 s, by which time
		// InstantiateTest has made a "copy(Clone)".
		Assert.True(mat.GetFloat("_Cutoff") == 1f && wings.rightWing.sizeDelta == new Vector2(100f, 20f));
		wings.Contract();
		EngineLoop.Run(1.3f);
		Assert.True(wings.leftWing.sizeDelta == new Vector2(10f, 20f) && GameObject.Find("copy(Clone)") != null);

		LineRenderer line = circle.GetComponent<LineRenderer>();
		// With quality 5 the line's second point lies at the bottom (0, -1) and the third draw
		// point at the right end (1, 0). Reversing over 180 degrees puts the third point at the
		// top (0, 1) after one step.
		Near(0f, -1f, line.GetPosition(1));
		Near(1f, 0f, circle.GetDrawPoints()[2]);
		circle.reverse = true;
		circle.degrees = 180f;
		EngineLoop.Step();
		Near(0f, 1f, line.GetPosition(2));

		front.gameObject.AddComponent<PutInFrontOfCanvas>().PlaceInFrontOfCanvas();
		// The sprite must end one above the canvas's order of 5, and the mesh material must carry
		// the red tint.
		Assert.True(front.sortingOrder == 6 && meshRenderer.material.color.Equals(Color.red));
		icon.Hide();
		Assert.False(icon.gameObject.activeSelf);
		// LoadingIcon.script must bring back the icon hidden above; Mon stores the text in
		// asdasdsa.
		LoadingIcon.script.Show();
		Mon mon = Add<Mon>();
		mon.SetText("hi");
		Assert.True(icon.gameObject.activeSelf && mon.asdasdsa == "hi");
	}

	/// <summary>
	/// With quality 3 over 90 degrees, the middle point sits at -0.70697 on both axes and the last
	/// point at the bottom (0, -1). Turning arcMode on moves the middle point's y to -0.5 after one
	/// step.
	/// </summary>
	[Fact]
	public void BezierQuarterIsACubicSegmentThatArcModeFlattens() {
		BezierCircleRender circle = Circle(3);
		circle.degrees = 90f;
		root.SetActive(true);
		LineRenderer line = circle.GetComponent<LineRenderer>();
		Near(-0.70697f, -0.70697f, line.GetPosition(1));
		Near(0f, -1f, line.GetPosition(2));
		circle.arcMode = true;
		EngineLoop.Step();
		Near(-0.70697f, -0.5f, line.GetPosition(1));
	}
}
