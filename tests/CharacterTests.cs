/*
 * Drives the bunny character through a loaded level in simulated time and checks what it does.
 * xUnit builds a new instance for each test, so the constructor's EngineLoop.Reset runs before
 * every test. Each test then calls Load, advances frames with Step and Run, presses Space through
 * SetKey, and drops tagged triggers with Trigger. The assertions read the character's state names,
 * its Rigidbody2D and transform, the lines in AnalyticsService.sent, saved progress and overlay
 * text. Every helper that reads s, body or x needs s to be set by Load first, or it throws a null
 * reference.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static GameScene;

public class CharacterTests {
	GameScene s;
	Rigidbody2D body => s.bunny.GetComponent<Rigidbody2D>();
	float x => s.bunny.transform.position.x;

	public CharacterTests() { EngineLoop.Reset(); }

	/// <summary>
	/// Each key change is followed by one Step, so it is seen in its own frame; Tap is therefore
	/// two frames, down and then up.
	/// </summary>
	static void Press(bool down) { EngineLoop.SetKey(KeyCode.Space, down); EngineLoop.Step(); }
	static void Tap() { Press(true); Press(false); }
	bool Is(string state) { return s.bunny.states.isState(state); }
	static bool Sent(string line) { return AnalyticsService.sent.Contains(line); }
	static string DieText() { return Object.FindObjectOfType<OverlayDead>().dieText.text; }
	/// <summary>
	/// The trigger is centred on the bunny where it stands now, so it overlaps on the next step.
	/// The size defaults to 1; the speed patch below passes 40 so the bunny stays inside it for a
	/// whole second of running.
	/// </summary>
	GameObject At(string tag, float size = 1f) { return Trigger(tag, s.bunny.transform.position, size); }

	/// <summary>
	/// The first test shows the entrance reaching AWAITING_START_TAP after about 1.05 s, so the tap
	/// that follows this run is the one that starts play.
	/// </summary>
	void Playing() {
		s = Load();
		EngineLoop.Run(1.05f);
		Tap();
	}

	/// <summary>
	/// Each call places a fresh danger of the given type at the bunny, gives contact 0.05 s, then
	/// destroys it, so consecutive calls test one type at a time.
	/// </summary>
	void Touch(Danger.TYPES type) {
		GameObject danger = At("danger");
		danger.AddComponent<Danger>().type = type;
		EngineLoop.Run(0.05f);
		Object.Destroy(danger);
	}

	/// <summary>
	/// Checks that the entrance is reported on the first step, that _StencilComp moves from 3 to 8
	/// within 0.6 s, that gravity points down, and that x is 0 once the entrance is over. A tap
	/// with EventSystem.pointerOverUI set is ignored; the same tap with it cleared starts play.
	/// </summary>
	[Fact]
	public void LevelStartsOutOfTheEntranceOnATapNotOverTheUI() {
		s = Load();
		s.bunny.transform.rotation = Quaternion.Euler(0f, 0f, -10f);
		EngineLoop.Step();
		Assert.True(Is("ENTRANCE") && Sent("progress_start:level1:0"));
		Assert.Equal(3f, s.body.material.GetFloat("_StencilComp"));
		EngineLoop.Run(0.6f);
		Assert.Equal(8f, s.body.material.GetFloat("_StencilComp"));
		// On floats, the third argument of Assert.Equal is a count of decimal places, so the value
		// is compared after rounding to three places.
		Assert.Equal(-1f, s.bunny.playerGravity.y, 3);
		EngineLoop.Run(0.45f);
		Assert.True(Is("AWAITING_START_TAP"));
		Assert.Equal(0f, x, 3);
		EventSystem.pointerOverUI = true;
		Tap();
		Assert.True(Is("AWAITING_START_TAP"));
		// pointerOverUI is static, so it is cleared again before the next tap; it also has to be
		// false when the test ends.
		EventSystem.pointerOverUI = false;
		Tap();
		Assert.True(Is("PLAYING"));
	}

	/// <summary>
	/// The bunny is tilted 30 degrees and must be back within half a degree of upright after 0.3 s
	/// while running right. A held jump gives an air time of 0.6 to 0.8 s and leaves the spine
	/// unstretched and the horn light fully blue after landing.
	/// </summary>
	[Fact]
	public void PlayingItRunsTurnsToTheGroundAndJumps() {
		Playing();
		s.bunny.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
		EngineLoop.Run(0.3f);
		Assert.True(s.bunny.isGrounded() && body.velocity.x > 1f);
		Assert.InRange(s.bunny.transform.eulerAngles.z, 0f, 0.5f);
		float held = Jump(false);
		Assert.InRange(s.bunny.highestAirTime, 0.6f, 0.8f);
		Assert.True(s.anim.spine.stretchRatio < 0.51f && s.anim.lights.lightMaterial.color.b == 1f);
		// Jump(false) returns with Space still held, so it is let go here. The tapped jump that
		// follows must rise more than 0.3 below the held one, and the character must have counted
		// two jumps.
		Press(false);
		Assert.True(Jump(true) < held - 0.3f && s.bunny.jumps == 2);
	}

	// Jumps, letting go at once or not; gives how high it is 0.3 s later, in the air, then lands.
	float Jump(bool release) {
		float from = s.bunny.transform.position.y;
		Press(true);
		if (release) Press(false);
		EngineLoop.Run(0.3f);
		// These checks run 0.3 s after the press, while the bunny is still rising; the 1.2 s that
		// follows is how long the helper waits for the landing before returning.
		Assert.True(s.bunny.isInTheAir() && s.bunny.getCurrAirtime() > 0.2f && s.anim.spine.stretchRatio > 0.6f);
		Assert.InRange(s.anim.lights.lightMaterial.color.b, 0f, 0.1f);
		float rise = s.bunny.transform.position.y - from;
		EngineLoop.Run(1.2f);
		return rise;
	}

	/// <summary>
	/// Covers in order: a pickup counted and switched off, a portal pair, a flipper, a speed patch
	/// scaled by a handler, and a kill for leaving the level.
	/// </summary>
	[Fact]
	public void TriggersCollectTeleportFlipRestoreSpeedAndLeavingTheBoundsKills() {
		Playing();
		Pickup pickup = At("pickup").AddComponent<Pickup>();
		EngineLoop.Run(0.4f);
		Assert.True(s.bunny.pickups == 1 && !pickup.gameObject.activeSelf);
		Portal a = At("portal").AddComponent<Portal>();
		// The second portal stands at x 10 and links back to the first, so x landing between 9.5
		// and 11 shows the jump across. Destroy is requested for the flipper as soon as it is
		// placed, yet after 0.05 s the asserts below expect exactly one flip, running left with
		// negative x velocity and a mirrored x scale.
		a.portalOut = Trigger("portal", new Vector3(10f, 0.5f)).AddComponent<Portal>();
		a.portalOut.portalOut = a;
		EngineLoop.Run(0.1f);
		Assert.InRange(x, 9.5f, 11f);
		Object.Destroy(a.gameObject);
		Object.Destroy(At("flipper"));
		EngineLoop.Run(0.05f);
		Assert.True(s.bunny.flips == 1 && s.bunny.isRunningLeft() && body.velocity.x < 0f && s.bunny.transform.localScale.x == -1f);
		// The handler triples the run speed on entering the patch, so the leftward velocity must
		// pass -12. Lifting the patch 30 units up takes the bunny out of it, and within a second
		// the speed must fall back to between -6 and -4.
		s.bunny.onSpeedPatchEnter += patch => s.bunny.scaleRunSpeed(3f);
		GameObject speed = At("speed", 40f);
		EngineLoop.Run(1f);
		Assert.True(body.velocity.x < -12f);
		speed.transform.position = Vector3.up * 30f;
		EngineLoop.Run(1f);
		Assert.InRange(body.velocity.x, -6f, -4f);
		// At x 48 the bunny must be DYING within 0.5 s, with the tries counter at 1 and the void
		// death text.
		s.bunny.transform.position = new Vector3(48f, 0.5f);
		EngineLoop.Run(0.5f);
		Assert.True(Is("DYING") && CharacterBehaviour.GetTries() == 1);
		Assert.Equal("Lost in the void!", DieText());
	}

	/// <summary>
	/// The prefs key is written before Load. With jumps set to 3, 4.5 s of play must complete only
	/// the pickups objective. Moving the exit one unit ahead then clears level 0, records the scene
	/// as newly completed and reports 100 to analytics.
	/// </summary>
	[Fact]
	public void PlayOverThePickupsCompletesTheirQuestAndTheExitClearsTheLevelAndShowsTheScore() {
		PlayerPrefs.SetInt("pm_progress_cleared_0_jumps", 1);
		Playing();
		int exits = 0;
		s.bunny.onExit += () => exits++;
		string done = "";
		LevelObjectives.script.onObjectiveCompleted += o => done += o.getId() + " ";
		s.bunny.jumps = 3;
		EngineLoop.Run(4.5f);
		Assert.Equal("pickups ", done);
		s.exit.transform.position = s.bunny.transform.position + Vector3.right;
		EngineLoop.Run(0.05f);
		Assert.True(Is("EXITING") && Sent("progress_complete:level1:100"));
		Assert.Equal(LevelProgress.LevelStatus.CLEARED, ProgressManager.script.levelProgress.getStatusForLevel(0));
		Assert.Equal(Level, SessionData.script.newlyCompeletedLevelSceneName);
		// The score overlay is absent 0.4 s after the exit is reached and present 0.1 s later.
		EngineLoop.Run(0.4f);
		Assert.Null(Object.FindObjectOfType<OverlayScore>());
		EngineLoop.Run(0.1f);
		OverlayScore score = Object.FindObjectOfType<OverlayScore>();
		Assert.True(ProgressManager.script.objectiveProgress.isObjectiveCleared(0, "pickups"));
		EngineLoop.Run(1.5f);
		Assert.Equal(1, exits);
		Assert.Equal(s.exit.transform.position.x, x, 2);
		// After the clear the tries counter is back to 0. The analytics line is matched character
		// for character, spelling included.
		Assert.True(CharacterBehaviour.GetTries() == 0 && Sent("event:diffculty:level1:1"));
		Assert.Equal("QUESTS", score.levelCompleteScreen.objectivesText.text);
		EngineLoop.Run(1.3f);
		Assert.Equal("ALL QUESTS COMPLETED", score.levelCompleteScreen.objectivesText.text);
		// done is unchanged after the score screen, so the objective was reported only once.
		Assert.Equal("pickups ", done);
	}

	/// <summary>
	/// Time played is 0 before the start tap and about 1 after a second of play. During a 0.5 s
	/// pause x stays put and the animator speed is 0. Resume restores the same velocity and speed
	/// 1, one step moves the bunny again, and a further second brings time played to about 2,
	/// leaving the paused half second out.
	/// </summary>
	[Fact]
	public void PauseFreezesBodyAndAnimationResumeGivesThemBackAndTimePlayedLeavesItOut() {
		s = Load();
		EngineLoop.Run(1.05f);
		Assert.Equal(0f, s.bunny.getTimePlayed());
		Tap();
		EngineLoop.Run(1f);
		Vector2 v = body.velocity;
		float at = x;
		Pause.script.PauseGame();
		EngineLoop.Run(0.5f);
		Assert.True(x == at && s.anim.GetComponent<Animator>().speed == 0f);
		Assert.Equal(1f, s.bunny.getTimePlayed(), 1);
		Pause.script.ResumeGame();
		Assert.True(body.velocity == v && s.anim.GetComponent<Animator>().speed == 1f);
		EngineLoop.Step();
		Assert.True(x > at);
		EngineLoop.Run(1f);
		Assert.Equal(2f, s.bunny.getTimePlayed(), 1);
	}

	/// <summary>
	/// The spine's mass is raised before the first frame. After 0.3 s of play, "links" must hold 31
	/// children; the head must sit on the spine's position and the tail must lie between 1 and
	/// maxLength times stretchRatio away. The horn light flashes and recovers, fades on Die, and
	/// its flicker offset keeps moving afterwards.
	/// </summary>
	[Fact]
	public void SpineHornLightsDecalAndSpeedInfoWork() {
		s = Load();
		Spine spine = s.anim.spine;
		spine.GetComponent<Rigidbody2D>().mass = 2f;
		EngineLoop.Run(1.05f);
		Tap();
		EngineLoop.Run(0.3f);
		Assert.Equal(31, GameObject.Find("links").transform.childCount);
		Assert.Equal(1f, GameObject.Find("link-0").GetComponent<Rigidbody2D>().gravityScale);
		SpinePointInfo head = spine.getPointOnPath(0f), tail = spine.getPointOnPath(1f);
		Assert.Equal(0f, Vector2.Distance(head.midPos, spine.transform.position), 3);
		Assert.InRange(Vector2.Distance(head.midPos, tail.midPos), 1f, spine.maxLength * spine.stretchRatio);
		HornLights lights = s.anim.lights;
		lights.flashColor(2);
		EngineLoop.Run(0.3f);
		Assert.InRange(lights.lightMaterial.color.b, 0f, 0.05f);
		EngineLoop.Run(0.3f);
		Assert.Equal(1f, lights.lightMaterial.color.b);
		lights.Die();
		EngineLoop.Run(0.22f);
		Assert.InRange(lights.lightMaterial.color.g, 0f, 0.01f);
		EngineLoop.Run(0.3f);
		Assert.Equal(0f, lights.leftHornSpriteLight.color.a);
		Vector3 flicker = lights.leftLight.GetComponent<WorldOffsetFromPoint>().offset;
		EngineLoop.Run(0.3f);
		Assert.NotEqual(flicker, lights.leftLight.GetComponent<WorldOffsetFromPoint>().offset);
		s.anim.decal.colorize(Color.white, Color.red);
		EngineLoop.Run(0.7f);
		Color decal = s.anim.decal.GetComponent<MeshRenderer>().material.color;
		Assert.True(decal.g < 1f && decal.r == 1f);
		// 0.02 is Time.fixedDeltaTime's default, so the realtime value is one fixed step's
		// displacement; getVelocity must match the body's velocity to whole units.
		Assert.Equal(body.velocity.x * 0.02f, s.bunny.speedInfo.getVelocityRealtime().x, 2);
		Assert.Equal(body.velocity.x, s.bunny.speedInfo.getVelocity().x, 0);
	}

	/// <summary>
	/// With _isImmortal set, a laser leaves the bunny PLAYING, but a BOUNDS danger still kills it,
	/// reports the failure, counts one try and fires the death-by-spikes animator trigger.
	/// </summary>
	[Fact]
	public void ImmortalSurvivesDangersButNotABoundsDanger() {
		Playing();
		s.bunny._isImmortal = true;
		Touch(Danger.TYPES.LASER);
		Assert.True(Is("PLAYING"));
		Touch(Danger.TYPES.BOUNDS);
		Assert.True(Is("DYING") && Sent("progress_fail:level1:0") && CharacterBehaviour.GetTries() == 1);
		Assert.Contains("death-by-spikes", s.anim.GetComponent<Animator>().triggers);
		Assert.Equal("Lost in the void!", DieText());
	}

	/// <summary>
	/// The ground normal for side s points at s + 90 degrees. Running right, the jump leaves 26
	/// degrees behind it, and running left (flipped) 26 degrees the other way. For example, side 0
	/// gives 90 - 26 = 64, side 90 flipped gives 180 + 26 = 206, and side 270 flipped gives 0 + 26
	/// = 26.
	/// </summary>
	[Theory]
	[InlineData(0f, false, 64f)]
	[InlineData(90f, true, 206f)]
	[InlineData(180f, false, 244f)]
	[InlineData(270f, true, 26f)]
	public void JumpLeavesTheGroundSide26DegreesBackFromItsNormal(float side, bool left, float angle) {
		Playing();
		EngineLoop.Run(0.2f);
		if (left) s.bunny.FlipPlayer();
		s.bunny.transform.rotation = Quaternion.Euler(0f, 0f, side);
		s.bunny.playerGravity = MathUtils.getForceFromAngle(side - 90f, 1f);
		Press(true);
		// 57.29578 is degrees per radian. Adding 360 and taking % 360 moves atan2's -180 to 180
		// range into 0 to 360, so for side 180 an atan2 result of -116 reads as 244.
		Assert.Equal(angle, (Mathf.Atan2(body.velocity.y, body.velocity.x) * 57.29578f + 360f) % 360f, 2);
	}

	/// <summary>
	/// Only Load runs here, with no start tap. A flip reverses the velocity component that runs
	/// along the ground: x for sides 0 and 180, and y for sides 90 and 270. For example, (3, 5) at
	/// side 90 becomes (3, -5).
	/// </summary>
	[Theory]
	[InlineData(0f, -3f, 5f)]
	[InlineData(90f, 3f, -5f)]
	[InlineData(180f, -3f, 5f)]
	[InlineData(270f, 3f, -5f)]
	public void FlipTurnsTheVelocityAlongTheGroundSide(float side, float vx, float vy) {
		s = Load();
		s.bunny.transform.rotation = Quaternion.Euler(0f, 0f, side);
		body.velocity = new Vector2(3f, 5f);
		s.bunny.FlipPlayer();
		// Vector2 overrides only ==, not Equals, so Assert.Equal compares both floats exactly
		// here.
		Assert.Equal(new Vector2(vx, vy), body.velocity);
	}

	/// <summary>
	/// Load(true) starts the camera zoom. Play must begin within 1.05 s with no tap, while the
	/// orthographic size is still between 5.1 and 40; after another second the zoom must be over at
	/// exactly 5.
	/// </summary>
	[Fact]
	public void WorldStartZoomStartsPlayingOnceVisibleWithoutATap() {
		s = Load(true);
		Camera cam = CameraStartZoom.script.GetComponent<Camera>();
		EngineLoop.Run(1.05f);
		Assert.True(Is("PLAYING") && CameraStartZoom.script.IsZooming());
		Assert.InRange(cam.orthographicSize, 5.1f, 40f);
		EngineLoop.Run(1f);
		Assert.False(CameraStartZoom.script.IsZooming());
		Assert.Equal(5f, cam.orthographicSize);
	}
}
