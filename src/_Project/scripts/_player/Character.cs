/*
 * Drives the player as a physics body: Update turns input into a start signal and jumps, and
 * FixedUpdate raycasts for ground, tilts the body toward the surface or toward a gravity axis
 * picked from its rotation, and pushes it with run and down forces. A state string on the
 * inherited states object tracks the lifecycle: ENTRANCE in Awake, AWAITING_START_TAP once the
 * entrance reports the body visible, PLAYING after the start tap, then DYING or EXITING.
 * CheckTriggerTag routes triggers tagged exit, pickup, portal, flipper, speed and danger, and the
 * CharacterBehaviour dispatch methods announce the outcomes. Pause and resume freeze and restore
 * the rigidbody, and paused time is left out of the played time.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
public class Character : CharacterBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance; CharacterBehaviour.dispatchOnSpeedPatchExit and Death
	/// read it.
	/// </summary>
	public static Character script;
	[Header("Collider")]
	[SerializeField]
	private LayerMask terrainMask = 256;
	/// <summary>
	/// Found by child name in Awake; getGroundLeft casts from the left point, while getGround and
	/// hasRoof cast from the center point.
	/// </summary>
	private Transform _raycastPosLeft;
	private Transform _raycastPosCenter;
	[SerializeField]
	private Transform _rubblePusher;
	public event CharacterEvent onCharacterTapStart;
	public DIRECTIONS runDirection = DIRECTIONS.RIGHT;
	[HideInInspector]
	public float _runForce = 28f;
	private float _jumpForce = 810f;
	/// <summary>
	/// Counts the time the finger has been up during a jump; it is reset to 0 at take-off and
	/// clamped to _maxJumpFingerDownTime in FixedUpdate.
	/// </summary>
	private float _fingerDownTime;
	private float _maxJumpFingerDownTime = 0.3f;
	private float _downForce = 35f;
	private float _gravityFlipSpeed = 0.292f;
	private float _rotationSpeed = 0.292f;
	private float _runForceScale = 1f;
	private float _rayDistance = 0.7f;
	/// <summary>
	/// Starts at float.MaxValue so the 0.05 s landing delay in Update cannot block the first jump;
	/// adding deltaTime to it leaves it at that value.
	/// </summary>
	private float _timeSinceLanding = float.MaxValue;
	private bool _hasTapped;
	[NonSerialized]
	private float startTimeStamp = float.MaxValue;
	/// <summary>
	/// Smoothed each physics step toward the axis from getPlayerGravity; its negation is the up
	/// vector used to tilt the body while no ground is hit.
	/// </summary>
	public Vector2 playerGravity;
	private bool _isFingerDown;
	private bool _isJumping;
	private bool _canJump;
	public bool _isImmortal;
	private Bounds _deathBounds;
	private Entrance _entrance;
	private float _playTime;
	public int jumps;
	public int pickups;
	private float _timeInAir;
	public float highestAirTime;
	public int flips;
	private Transform _cameraTarget;
	public bool fakeFingerDown;
	private Transform _audioListener;
	/// <summary>
	/// -1 means no pause is open; getTimePlayed treats any positive value as an open pause.
	/// </summary>
	private float _startPauseAt = -1f;
	/// <summary>
	/// Total seconds spent in finished pauses since the start tap.
	/// </summary>
	private float _pauseTime;
	private Vector2 _beforePauseVelocity = Vector2.zero;
	/// <summary>
	/// Set by OnCharDead; once it is true Update returns at once, so the out-of-bounds death fires
	/// only once.
	/// </summary>
	private bool _isDead;

	public override void Awake()
	{
		base.Awake();
		Character.script = this;
		Maskable maskable = base.GetComponent<Maskable>();
		maskable.addItem(this.cachedTransform);
		GameObject audioListener = GameObject.Find("AudioListener");
		if (audioListener != null)
		{
			this._audioListener = audioListener.transform;
		}
		this._runForce = 28f;
		this._raycastPosLeft = this.cachedTransform.Find("raycast-left");
		this._raycastPosCenter = this.cachedTransform.Find("raycast-center");
		// Moves the center of mass half a radius below the body's center in local space; a radius
		// of 0.5 gives an offset of (0, -0.25).
		this.cachedRigidbody.centerOfMass = -Vector2.up * (this.cachedCollider.radius / 2f);
		this._cameraTarget = this.cachedTransform.Find("cam-target");
		this.states.setState("ENTRANCE");
		this._rubblePusher.parent = this.cachedTransform.parent;
		// The camera target stays in world space until onMaskableVisible reparents it.
		this.disconnectCamera();
		this.setDeathBounds();
		this.setRunningDirection();
		// OnCharDead runs whenever dispatchOnDeath raises onDeath.
		this.onDeath += this.OnCharDead;
	}

	private void OnPause()
	{
		// The velocity is saved before the body becomes kinematic so that OnResume can give it
		// back; a kinematic body ignores forces in the meantime.
		this._beforePauseVelocity = this.cachedRigidbody.velocity;
		this.cachedRigidbody.velocity = Vector2.zero;
		this.cachedRigidbody.isKinematic = true;
		this._startPauseAt = Time.time;
	}

	private void OnResume()
	{
		this.cachedRigidbody.isKinematic = false;
		this.cachedRigidbody.velocity = this._beforePauseVelocity;
		// Adds this pause's length to the running total, then marks that no pause is open.
		this._pauseTime += Time.time - this._startPauseAt;
		this._startPauseAt = -1f;
	}

	public float getTimePlayed()
	{
		// Before the start tap the stored time is still float.MaxValue, so nothing has been
		// played.
		if (MathUtils.isFloatEqual(this.startTimeStamp, float.MaxValue))
		{
			return 0f;
		}
		float timePlayed = Time.time - this.startTimeStamp - this._pauseTime;
		// An open pause has not yet been added to _pauseTime, so its length so far is subtracted
		// here: a start at 10, now 50, 5 s of earlier pauses and a pause open since 45 give 50 -
		// 10 - 5 - 5 = 30.
		if (this._startPauseAt > 0f)
		{
			timePlayed -= Time.time - this._startPauseAt;
		}
		return timePlayed;
	}

	public void initAutoStart()
	{
		// Invoke finds the method by its name after one second, so the string must match
		// autoStart.
		base.Invoke("autoStart", 1f);
	}

	private void autoStart()
	{
		// Acts like a released tap: it starts play if the character is already awaiting the start
		// tap, and otherwise only records that a tap happened.
		this.tapEnded();
	}

	private void setDeathBounds()
	{
		Bounds bounds = LevelInfo.script.bounds;
		this._deathBounds = new Bounds(bounds.center, bounds.size);
		// Expand adds to the full size, so each side grows by 7 units; level bounds of 40 by 20
		// become 54 by 34.
		this._deathBounds.Expand(new Vector3(14f, 14f, 0f));
	}

	public void disconnectCamera()
	{
		this._cameraTarget.parent = null;
	}

	public void reConnectCamera()
	{
		this._cameraTarget.parent = this.cachedTransform;
		// Puts the target back on the character's origin once it is a child again.
		this._cameraTarget.localPosition = Vector2.zero;
	}

	private void setRunningDirection()
	{
		if (this.isRunningLeft())
		{
			this.setDirectionLeft();
		}
		else
		{
			this.setDirectionRight();
		}
	}

	public void scaleRunSpeed(float scale)
	{
		this._runForceScale = scale;
	}

	public void restoreBaseRunSpeed()
	{
		this._runForceScale = 1f;
	}

	public void Start()
	{
		this._entrance = GameObject.FindWithTag("entrance")?.GetComponent<Entrance>();
		// Without a tagged entrance the method stops here, which skips the entrance sequence, the
		// analytics call and the pause subscriptions.
		if (this._entrance == null)
		{
			Debug.LogError("Please open this scene before playing it from the level selector!");
			return;
		}
		Maskable maskable = base.GetComponent<Maskable>();
		this._entrance.onMaskableVisible += this.onMaskableVisible;
		this._entrance.onMaskableOutOfEntrance += this.onMaskableOutOfEntrance;
		this._entrance.goOut(maskable, 0f);
		AnalyticsManager.script.trackProgressStart(Application.loadedLevelName);
		Pause.script.onPause += this.OnPause;
		Pause.script.onResume += this.OnResume;
	}

	private void startTestPowerUp()
	{
		PowerUpsManager.script.activatePowerUp(PowerUpsManager.script.immortal, null);
	}

	private void onMaskableVisible()
	{
		// Each entrance handler unsubscribes itself, so it runs at most once.
		this._entrance.onMaskableVisible -= this.onMaskableVisible;
		this.states.setState("AWAITING_START_TAP");
		this.reConnectCamera();
		// A tap made during the entrance, or use of the world start zoom, starts play right away
		// instead of waiting for a new tap.
		if (this._hasTapped || CameraStartZoom.script.UsesWorldStartZoom())
		{
			this.startTapDone();
		}
	}

	private void onMaskableOutOfEntrance()
	{
		this._entrance.onMaskableOutOfEntrance -= this.onMaskableOutOfEntrance;
		this._entrance.unMask(base.GetComponent<Maskable>());
	}

	public virtual void OnDestroy()
	{
		this.onDeath -= this.OnCharDead;
		Pause.script.onPause -= this.OnPause;
		Pause.script.onResume -= this.OnResume;
		if (this._entrance != null)
		{
			this._entrance.onMaskableVisible -= this.onMaskableVisible;
			this._entrance.onMaskableOutOfEntrance -= this.onMaskableOutOfEntrance;
		}
	}

	private void OnCharDead(Danger.TYPES type, Collider2D hit)
	{
		this._isDead = true;
		OverlayDead overlay = OverlayManager.script.GetOverlay<OverlayDead>();
		overlay.SetDieText(type);
		OverlayManager.script.AddOverlay(overlay, false);
	}

	private void tapStarted()
	{
		if (this.onCharacterTapStart != null)
		{
			this.onCharacterTapStart();
		}
	}

	private void tapEnded()
	{
		// Recorded so that a tap released before AWAITING_START_TAP still starts play when
		// onMaskableVisible runs.
		this._hasTapped = true;
		this.startTapDone();
	}

	private void startTapDone()
	{
		// Only the first change out of AWAITING_START_TAP counts; later releases leave the state
		// and the timers alone.
		if (this.states.isState("AWAITING_START_TAP"))
		{
			this.startTimeStamp = Time.time;
			this._pauseTime = 0f;
			this.states.setState("PLAYING");
			base.dispatchOnCharacterStartsWalking();
		}
	}

	public virtual void Update()
	{
		// While the character is dead, paused or in the start zoom, nothing runs here, not even
		// the input or bounds checks.
		if (this._isDead || Pause.script.IsPaused() || CameraStartZoom.script.IsZooming())
		{
			return;
		}
		if (this._audioListener != null)
		{
			this._audioListener.position = this.cachedTransform.position;
		}
		// Detects input edges against _isFingerDown. A press arms a jump only after 0.1 s of
		// PLAYING, so the start tap never jumps; a release disarms the jump and counts as a tap
		// for startTapDone.
		if (this.isFingerDown() && !this._isFingerDown)
		{
			this._isFingerDown = true;
			if (this._playTime > 0.1f)
			{
				this._canJump = true;
			}
			this.tapStarted();
		}
		else if (!this.isFingerDown() && this._isFingerDown)
		{
			this._isFingerDown = false;
			this._canJump = false;
			this.tapEnded();
		}
		// Leaving the expanded level bounds kills the character even when _isImmortal is set.
		if (!this._deathBounds.Contains(base.transform.position))
		{
			this.states.setState("DYING");
			this.cachedRigidbody.velocity = Vector2.zero;
			base.dispatchOnDeath(Danger.TYPES.BOUNDS, null);
		}
		if (!this.states.isPlaying())
		{
			return;
		}
		if (this.states.isState("PLAYING"))
		{
			this._playTime += Time.deltaTime;
		}
		this._timeSinceLanding += Time.deltaTime;
		// A jump needs an armed press, no jump already in progress, and more than 0.05 s since
		// landing.
		if (!this._isJumping && this._canJump && this._timeSinceLanding > 0.05f)
		{
			this.jumps++;
			this._isJumping = true;
			this._canJump = false;
			this._fingerDownTime = 0f;
			// Snaps the current rotation to a multiple of 90 degrees; FixedUpdate steers toward
			// this angle and checks for the peak against it for the whole jump.
			this.setAngleJustBeforeJumpRounded();
			float jumpTilt = 26f;
			// Aims 90 degrees from the surface, tilted 26 degrees toward the run direction: on a
			// floor (0) while running right this gives 64 degrees, a direction of about (0.44,
			// 0.90).
			float jumpAngle = base.getAngleJustBeforeJumpRounded() + 90f + (this.isRunningRight() ? -jumpTilt : jumpTilt);
			float jumpRadians = jumpAngle * Mathf.Deg2Rad;
			Vector2 jumpDirection = new Vector2(Mathf.Cos(jumpRadians), Mathf.Sin(jumpRadians));
			this.hasJumpForcePeaked = false;
			// Zeroing the velocity first makes every jump start the same way, whatever the running
			// speed was.
			this.cachedRigidbody.velocity = Vector2.zero;
			this.cachedRigidbody.AddForce(jumpDirection * this._jumpForce * PerformanceDetect.script.getForceCorrection());
		}
	}

	public void FixedUpdate()
	{
		if (Pause.script.IsPaused())
		{
			return;
		}
		// With a lerp factor of 0.292 per physics step, the gravity axis turns over several steps
		// instead of snapping.
		this.playerGravity = Vector2.Lerp(this.playerGravity, this.getPlayerGravity(), this._gravityFlipSpeed);
		this._rubblePusher.position = this.cachedTransform.position;
		if (!this.states.isPlaying())
		{
			return;
		}
		Vector3 direction = this.cachedTransform.TransformDirection(Vector3.forward);
		// Default orientation for the air: local up points against the smoothed gravity.
		Quaternion targetRotation = Quaternion.LookRotation(direction, -this.playerGravity);
		// The ray is 0.7 long, and the left ray is tried only when the center ray misses.
		RaycastHit2D groundWithSides = this.getGroundWithSides(this._rayDistance);
		if (groundWithSides.collider != null)
		{
			// The character becomes a sibling of the hit collider, so it moves with whatever
			// object holds that ground.
			base.transform.parent = groundWithSides.transform.parent;
			// Landing runs only on the first step with a hit after being airborne, because
			// isGrounded is still false then.
			if (!this.isGrounded())
			{
				this._isJumping = false;
				// Replaces the velocity with a speed of 2 into the surface, pressing the body onto
				// it.
				this.cachedRigidbody.velocity = -groundWithSides.normal * 2f;
				base.dispatchOnGroundEnter(groundWithSides.collider.transform.parent.gameObject);
				this._timeSinceLanding = 0f;
				this.SetHighestAirTime();
				this._timeInAir = 0f;
			}
			targetRotation = Quaternion.LookRotation(direction, groundWithSides.normal);
		}
		else
		{
			base.transform.parent = null;
			// Leaving the ground is announced once, on the first step without ground after being
			// grounded.
			if (this.isGrounded())
			{
				base.dispatchOnGroundLeave();
			}
		}
		// When not jumping, the body tilts toward the target and gets the down force at 90 degrees
		// below its facing angle, plus the run force along that angle, negated when running left.
		if (!this._isJumping)
		{
			this.cachedTransform.rotation = Quaternion.Slerp(this.cachedTransform.rotation, targetRotation, this._rotationSpeed * PerformanceDetect.script.getForceCorrection());
			MathUtils.addForceWithAngle(this.cachedRigidbody, this.cachedTransform.eulerAngles.z - 90f, this._downForce * PerformanceDetect.script.getForceCorrection());
			MathUtils.addForceWithAngle(this.cachedRigidbody, this.cachedTransform.eulerAngles.z, this.isRunningRight() ? (this.getScaledRunForce() * PerformanceDetect.script.getForceCorrection()) : (-this.getScaledRunForce() * PerformanceDetect.script.getForceCorrection()));
		}
		else
		{
			// In the air the body turns back toward the snapped take-off angle.
			this.cachedTransform.rotation = Quaternion.Slerp(this.cachedTransform.rotation, Quaternion.Euler(new Vector3(0f, 0f, base.getAngleJustBeforeJumpRounded())), this._rotationSpeed * PerformanceDetect.script.getForceCorrection());
			this._timeInAir += Time.deltaTime;
			float angleJustBeforeJumpRounded = base.getAngleJustBeforeJumpRounded();
			// The peak is reached when the velocity along the take-off surface's up turns back
			// toward the surface; up is +y at 0 or 360, +x at 270, -y at 180 and -x at 90. A
			// rotation near 350 degrees snaps to 360, which is why 360 is checked as well.
			if (angleJustBeforeJumpRounded == 360f || angleJustBeforeJumpRounded == 0f)
			{
				if (this.cachedRigidbody.velocity.y < 0f)
				{
					base.dispatchJumpForceHasPeaked();
				}
			}
			else if (angleJustBeforeJumpRounded == 270f)
			{
				if (this.cachedRigidbody.velocity.x < 0f)
				{
					base.dispatchJumpForceHasPeaked();
				}
			}
			else if (angleJustBeforeJumpRounded == 180f)
			{
				if (this.cachedRigidbody.velocity.y > 0f)
				{
					base.dispatchJumpForceHasPeaked();
				}
			}
			else if (angleJustBeforeJumpRounded == 90f && this.cachedRigidbody.velocity.x > 0f)
			{
				base.dispatchJumpForceHasPeaked();
			}
			// Unlike in the ground branch, this down force is not scaled by the performance
			// correction.
			MathUtils.addForceWithAngle(this.cachedRigidbody, base.getAngleJustBeforeJumpRounded() - 90f, this._downForce);
			// Variable jump height: once the finger has been up for more than 0.06 s, and while
			// getFingerDownTimeRatio is below 1, the velocity moving away from the surface is
			// multiplied by 0.9 times the correction each physics step. Keeping the finger down
			// means no damping.
			if (!this._isFingerDown)
			{
				this._fingerDownTime += Time.deltaTime;
				if (this._fingerDownTime > this._maxJumpFingerDownTime)
				{
					this._fingerDownTime = this._maxJumpFingerDownTime;
				}
				if (this._fingerDownTime > this._maxJumpFingerDownTime * 0.2f && this.getFingerDownTimeRatio() < 1f)
				{
					float jumpDamping = 0.9f * PerformanceDetect.script.getForceCorrection();
					if (angleJustBeforeJumpRounded == 360f || angleJustBeforeJumpRounded == 0f)
					{
						if (this.cachedRigidbody.velocity.y > 0f)
						{
							this.cachedRigidbody.velocity = new Vector2(this.cachedRigidbody.velocity.x, this.cachedRigidbody.velocity.y * jumpDamping);
						}
					}
					else if (angleJustBeforeJumpRounded == 270f)
					{
						if (this.cachedRigidbody.velocity.x > 0f)
						{
							this.cachedRigidbody.velocity = new Vector2(this.cachedRigidbody.velocity.x * jumpDamping, this.cachedRigidbody.velocity.y);
						}
					}
					else if (angleJustBeforeJumpRounded == 180f)
					{
						if (this.cachedRigidbody.velocity.y < 0f)
						{
							this.cachedRigidbody.velocity = new Vector2(this.cachedRigidbody.velocity.x, this.cachedRigidbody.velocity.y * jumpDamping);
						}
					}
					else if (angleJustBeforeJumpRounded == 90f && this.cachedRigidbody.velocity.x < 0f)
					{
						this.cachedRigidbody.velocity = new Vector2(this.cachedRigidbody.velocity.x * jumpDamping, this.cachedRigidbody.velocity.y);
					}
				}
			}
		}
		if (this.isGrounded())
		{
			// Ground friction: a grounded body loses 10% of its velocity each physics step, after
			// the forces are applied.
			this.cachedRigidbody.velocity *= 0.9f;
		}
	}

	private float getScaledRunForce()
	{
		return this._runForce * this._runForceScale;
	}

	public bool isRunningLeft()
	{
		return this.runDirection == DIRECTIONS.LEFT;
	}

	public bool isRunningRight()
	{
		return this.runDirection == DIRECTIONS.RIGHT;
	}

	public bool isFlipped()
	{
		return this.runDirection == DIRECTIONS.LEFT;
	}

	private void SetHighestAirTime()
	{
		if (this._timeInAir > this.highestAirTime)
		{
			this.highestAirTime = this._timeInAir;
		}
	}

	public float getCurrAirtime()
	{
		return this._timeInAir;
	}

	private bool isFingerDown()
	{
		// Mouse button 0 and Space count while held, but the joystick button counts only on the
		// frame it is pressed. All input is ignored while UIInputManager reports IsOverElement.
		return !Manager<UIInputManager>.script.IsOverElement() && (Input.GetMouseButton(0) || Input.GetKey(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton17) || this.fakeFingerDown);
	}

	private float getFingerDownTimeRatio()
	{
		// Gives the fraction of _maxJumpFingerDownTime; 0.15 s gives 0.5.
		return 1f / this._maxJumpFingerDownTime * this._fingerDownTime;
	}

	public override float getAngleJustBeforeJumpRounded()
	{
		// Rounds the stored angle to the nearest multiple of 90, so 88 becomes 90, while values
		// already snapped stay the same.
		return Mathf.RoundToInt(this._angleJustBeforeJump / 90f) * 90f;
	}

	private Vector2 getPlayerGravity()
	{
		// The 45-degree offset centers each quadrant on an axis: z from 315 to 45 gives down, 45
		// to 135 right, 135 to 225 up, and 225 to 315 left. For example, z = 100 gives 145, which
		// returns Vector2.right.
		float angle = Mathf.Abs(this.cachedTransform.eulerAngles.z) + 45f;
		if ((angle > 0f && angle <= 90f) || angle > 360f)
		{
			return -Vector2.up;
		}
		if (angle > 90f && angle <= 180f)
		{
			return Vector2.right;
		}
		if (angle > 180f && angle <= 270f)
		{
			return Vector2.up;
		}
		if (angle > 270f && angle <= 360f)
		{
			return -Vector2.right;
		}
		return Vector2.zero;
	}

	public RaycastHit2D getGround(float dist)
	{
		// The ray follows the body's rotation along its local down.
		Vector2 direction = this.cachedTransform.TransformDirection(Vector2.up * -dist);
		return Physics2D.Raycast(this._raycastPosCenter.position, direction, dist, this.terrainMask);
	}

	public RaycastHit2D getGroundWithSides(float dist)
	{
		RaycastHit2D ground = this.getGround(dist);
		if (ground.collider != null)
		{
			return ground;
		}
		return this.getGroundLeft(dist);
	}

	public RaycastHit2D getGroundLeft(float dist)
	{
		Vector2 direction = this.cachedTransform.TransformDirection(Vector2.up * -dist);
		return Physics2D.Raycast(this._raycastPosLeft.position, direction, dist, this.terrainMask);
	}

	private bool hasRoof()
	{
		// Casts 1.5 units along the body's local up from the center point.
		return Physics2D.Raycast(this._raycastPosCenter.position, this.cachedTransform.TransformDirection(Vector2.up), 1.5f, this.terrainMask).collider != null;
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		// Triggers entered outside the playing states are ignored, but OnTriggerExit2D has no such
		// check.
		if (!this.states.isPlaying())
		{
			return;
		}
		this.CheckTriggerTag(other.tag, other.gameObject);
	}

	public void OnTriggerExit2D(Collider2D other)
	{
		// Leaving a speed patch restores the base run force through dispatchOnSpeedPatchExit.
		if (other.tag == "speed")
		{
			base.dispatchOnSpeedPatchExit(other.gameObject);
		}
	}

	private void CheckTriggerTag(string tag, GameObject GO)
	{
		switch (tag)
		{
		case "exit":
			ProgressManager.script.levelProgress.levelCleared(ScreenManager.script.lastPlayedLevelId());
			if (LevelObjectives.script != null)
			{
				// The completion percentage is the objective ratio times 100, rounded, so 0.666
				// becomes 67.
				AnalyticsManager.script.trackProgressComplete(Application.loadedLevelName, Mathf.RoundToInt(100f * LevelObjectives.script.getTotalCompletetionRatio()));
			}
			this.exitEnter(GO);
			break;
		case "pickup":
			this.pickup(GO);
			break;
		case "portal":
			this.portal(GO);
			break;
		case "flipper":
			this.FlipPlayer();
			base.dispatchOnFlipperEnter(GO);
			break;
		case "speed":
			base.dispatchOnSpeedPatchEnter(GO);
			break;
		case "danger":
		{
			Danger danger = GO.GetComponent<Danger>();
			// While immortal, only dangers of type BOUNDS kill.
			if (this._isImmortal)
			{
				if (danger.type == Danger.TYPES.BOUNDS)
				{
					this.Death(danger, GO);
				}
			}
			else
			{
				this.Death(danger, GO);
			}
			break;
		}
		}
	}

	private void Death(Danger danger, GameObject GO)
	{
		this.states.setState("DYING");
		this.cachedRigidbody.velocity = Vector2.zero;
		AnalyticsManager.script.trackProgressFail(Application.loadedLevelName);
		if (Character.script != null)
		{
			base.dispatchOnDeath(danger.type, GO.GetComponent<Collider2D>());
		}
	}

	private void exitEnter(GameObject ga)
	{
		Exit exit = ga.GetComponent<Exit>();
		if (exit == null)
		{
			return;
		}
		if (!ScreenRecordMode.IsOne())
		{
			// Invoke finds ShowOverlay and exitAnimationDone by name: the score overlay appears
			// after 0.5 s unless ScreenRecordMode.IsOne is true, and the exit event fires after 2
			// s.
			base.Invoke("ShowOverlay", 0.5f);
		}
		SessionData.script.newlyCompeletedLevelSceneName = Application.loadedLevelName;
		this.states.setState("EXITING");
		base.dispatchOnBeforeExit();
		Maskable maskable = base.GetComponent<Maskable>();
		exit.goIn(maskable);
		this.cachedRigidbody.velocity = Vector2.zero;
		base.Invoke("exitAnimationDone", 2f);
	}

	private void ShowOverlay()
	{
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayScore>(), true);
	}

	private void exitAnimationDone()
	{
		base.dispatchOnExit();
	}

	private void pickup(GameObject ga)
	{
		Pickup item = ga.GetComponent<Pickup>();
		// wasCollected stops the same pickup from being counted twice.
		if (item != null && !item.wasCollected)
		{
			this.pickups++;
			item.collect();
			base.dispatchOnPickup(item);
		}
	}

	private void portal(GameObject ga)
	{
		Portal entered = ga.GetComponent<Portal>();
		if (entered == null)
		{
			return;
		}
		if (entered.canBeUsed())
		{
			// The rigidbody moves straight to the paired portal, and its velocity is kept.
			this.cachedRigidbody.position = entered.portalOut.transform.position;
			entered.exit();
			entered.portalOut.enter();
		}
	}

	public void FlipPlayer()
	{
		if (this.isRunningLeft())
		{
			this.setDirectionRight();
		}
		else
		{
			this.setDirectionLeft();
		}
		// The direction is switched first, then the velocity component along the surface is
		// mirrored.
		this.FlipVelocity();
	}

	protected virtual void setDirectionLeft()
	{
		this.runDirection = DIRECTIONS.LEFT;
		// A negative x scale also mirrors the children, including the raycast points.
		this.cachedTransform.localScale = new Vector3(-1f, 1f, 1f);
	}

	protected virtual void setDirectionRight()
	{
		this.runDirection = DIRECTIONS.RIGHT;
		this.cachedTransform.localScale = Vector3.one;
	}

	private void FlipVelocity()
	{
		Vector2 velocity = this.cachedRigidbody.velocity;
		// Ids 0 and 2 mean a floor or ceiling, so x is mirrored; 1 and 3 mean a wall, so y is
		// mirrored. Each call adds one to flips.
		int angleRoundedId = this.getAngleRoundedId();
		this.flips++;
		switch (angleRoundedId)
		{
		case 0:
			this.cachedRigidbody.velocity = new Vector2(-velocity.x, velocity.y);
			break;
		case 1:
			this.cachedRigidbody.velocity = new Vector2(velocity.x, -velocity.y);
			break;
		case 2:
			this.cachedRigidbody.velocity = new Vector2(-velocity.x, velocity.y);
			break;
		case 3:
			this.cachedRigidbody.velocity = new Vector2(velocity.x, -velocity.y);
			break;
		case 4:
			this.cachedRigidbody.velocity = new Vector2(-velocity.x, velocity.y);
			break;
		}
	}

	public enum DIRECTIONS
	{
		LEFT,
		RIGHT
	}
}
