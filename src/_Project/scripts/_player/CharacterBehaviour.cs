/*
 * Base class for the character: Awake caches the transform, rigidbody, collider and AvarageSpeed
 * component, and the class keeps the grounded flag, the current platform and the snapped take-off
 * angle. Most dispatch methods tell the PlayerAnimation in _animation first and then raise the
 * matching event, so _animation must be assigned before they run. A per-level tries count is kept
 * in PlayerPrefs under "tries_" plus the scene name: each death and each exit add one, and an exit
 * reports the count to analytics before resetting it to zero.
 */
using UnityEngine;

public class CharacterBehaviour : MonoBehaviour
{
	public event CharacterDeathEvent onDeath;

	public event CharacterEvent onBeforeExit;

	public event CharacterEvent onExit;

	public event CharacterEvent jumpForceHasPeaked;

	public event CharacterEventFlipper onFlipperEnter;

	public event CharacterEventSpeedPatch onSpeedPatchEnter;

	public event CharacterEventSpeedPatch onSpeedPatchExit;

	public event CharacterEventMovingPlatform onMovingPlatformEnter;

	public event CharacterEventMovingPlatform onMovingPlatformExit;

	public event CharacterEventPickup onPickup;

	public event CharacterEventEat onEat;

	public event CharacterEvent onCharacterStartsWalking;

	public event CharacterEventGround onGroundEnter;

	public event CharacterEvent onGroundLeave;

	[SerializeField]
	public PlayerAnimation _animation;

	[HideInInspector]
	public float _angleJustBeforeJump;

	[HideInInspector]
	public AvarageSpeed speedInfo;

	/// <summary>
	/// Character clears this at each jump, and dispatchJumpForceHasPeaked sets it, so each jump
	/// announces its peak once.
	/// </summary>
	protected bool hasJumpForcePeaked;

	public CharacterStates states = new CharacterStates();

	protected Transform cachedTransform;

	protected Rigidbody2D cachedRigidbody;

	protected CircleCollider2D cachedCollider;

	/// <summary>
	/// Starts true, so the first physics step without ground raises onGroundLeave.
	/// </summary>
	private bool _isGrounded = true;

	private GameObject _currentPlatform;

	private PlatformResizer _currentPlatformResizer;

	/// <summary>
	/// Makes dispatchOnCharacterStartsWalking announce walking only once per instance.
	/// </summary>
	protected bool hasStartedWalking;

	public bool isGrounded()
	{
		return this._isGrounded;
	}

	public bool isInTheAir()
	{
		return !this.isGrounded();
	}

	public virtual void Awake()
	{
		this.speedInfo = base.GetComponent<AvarageSpeed>();
		this.cachedTransform = base.transform;
		this.cachedRigidbody = base.GetComponent<Rigidbody2D>();
		this.cachedCollider = base.GetComponent<CircleCollider2D>();
	}

	public static int GetTries()
	{
		return PlayerPrefs.GetInt("tries_" + Application.loadedLevelName);
	}

	private static void IncrementTries()
	{
		// GetInt reads a missing key as 0, so the first death stores 1.
		PlayerPrefs.SetInt("tries_" + Application.loadedLevelName, CharacterBehaviour.GetTries() + 1);
	}

	private static void ResetTries()
	{
		PlayerPrefs.SetInt("tries_" + Application.loadedLevelName, 0);
	}

	public void setAngleJustBeforeJumpRounded()
	{
		this._angleJustBeforeJump = this.getAngleRounded();
	}

	public float getAngleRounded()
	{
		// Snaps z to the nearest quarter turn; 350 gives 360 rather than 0, so callers also
		// compare with 360.
		return Mathf.RoundToInt(this.cachedTransform.rotation.eulerAngles.z / 90f) * 90f;
	}

	public int getAngleRoundedId()
	{
		// Uses the same rounding as getAngleRounded but wraps it to 0 to 3: z = 350 rounds to 4
		// and becomes 0, and z = 100 gives 1.
		int angleId = Mathf.RoundToInt(this.cachedTransform.eulerAngles.z / 90f);
		if (angleId == 4)
		{
			angleId = 0;
		}
		return angleId;
	}

	public virtual float getAngleJustBeforeJumpRounded()
	{
		return this._angleJustBeforeJump;
	}

	protected void dispatchOnGroundEnter(GameObject platform)
	{
		this._isGrounded = true;
		this._animation.onGroundEnter(platform, this.speedInfo);
		if (this.onGroundEnter != null)
		{
			this.onGroundEnter(platform, this.speedInfo);
		}
		this._currentPlatform = platform;
		// Looked up once per landing; it is null when the platform has no PlatformResizer.
		this._currentPlatformResizer = this._currentPlatform.GetComponent<PlatformResizer>();
	}

	protected GameObject getCurrentPlatform()
	{
		return this._currentPlatform;
	}

	protected PlatformResizer getPlatformResizer()
	{
		return this._currentPlatformResizer;
	}

	protected void dispatchOnGroundLeave()
	{
		this._isGrounded = false;
		this._animation.onGroundLeave();
		if (this.onGroundLeave != null)
		{
			this.onGroundLeave();
		}
	}

	protected void dispatchOnDeath(Danger.TYPES type, Collider2D hit)
	{
		// The death is counted as a try before any listener runs.
		CharacterBehaviour.IncrementTries();
		this._animation.onDeath(type, hit);
		SoundEffects.script.play("die-1", -1f, true, 1f);
		if (this.onDeath != null)
		{
			this.onDeath(type, hit);
		}
	}

	protected void dispatchOnBeforeExit()
	{
		this._animation.onBeforeExit();
		if (this.onBeforeExit != null)
		{
			this.onBeforeExit();
		}
	}

	protected void dispatchOnExit()
	{
		CharacterBehaviour.IncrementTries();
		// The exit adds its own try, reports the total, then resets it so the next attempt at this
		// level starts at zero.
		AnalyticsManager.script.trackEvent("diffculty:" + AnalyticsManager.makeEventNameSafe(Application.loadedLevelName), CharacterBehaviour.GetTries());
		AnalyticsManager.script.trackEvent("objectives:count:" + AnalyticsManager.makeEventNameSafe(Application.loadedLevelName), ProgressManager.script.objectiveProgress.GetNumberOfCompletedObjectives());
		CharacterBehaviour.ResetTries();
		this._animation.onExit();
		if (this.onExit != null)
		{
			this.onExit();
		}
	}

	protected void dispatchJumpForceHasPeaked()
	{
		if (this.hasJumpForcePeaked)
		{
			return;
		}
		this.hasJumpForcePeaked = true;
		this._animation.onJumpForceHasPeaked();
		if (this.jumpForceHasPeaked != null)
		{
			this.jumpForceHasPeaked();
		}
	}

	protected void dispatchOnPickup(Pickup item)
	{
		this._animation.onPickup(item);
		if (this.onPickup != null)
		{
			this.onPickup(item);
		}
	}

	protected void dispatchOnFlipperEnter(GameObject flipper)
	{
		this._animation.onFlipper(flipper);
		if (this.onFlipperEnter != null)
		{
			this.onFlipperEnter(flipper);
		}
	}

	protected void dispatchOnSpeedPatchEnter(GameObject speedPatch)
	{
		if (this.onSpeedPatchEnter != null)
		{
			this.onSpeedPatchEnter(speedPatch);
		}
	}

	protected void dispatchOnSpeedPatchExit(GameObject speedPatch)
	{
		// Restores the run force on the static Character instance, which need not be this object.
		Character.script.restoreBaseRunSpeed();
		if (this.onSpeedPatchExit != null)
		{
			this.onSpeedPatchExit(speedPatch);
		}
	}

	protected void dispatchOnCharacterStartsWalking()
	{
		if (this.hasStartedWalking)
		{
			return;
		}
		this._animation.onCharacterStartsWalking();
		this.hasStartedWalking = true;
		if (this.onCharacterStartsWalking != null)
		{
			this.onCharacterStartsWalking();
		}
	}

	protected void dispatchOnEat(Food food, float eatForce)
	{
		// eatForce reaches only the animation; the onEat event receives just the food.
		this._animation.onEat(food, eatForce);
		if (this.onEat != null)
		{
			this.onEat(food);
		}
	}

	public delegate void CharacterDeathEvent(Danger.TYPES type, Collider2D hit);

	public delegate void CharacterEvent();

	public delegate void CharacterEventFlipper(GameObject flipper);

	public delegate void CharacterEventSpeedPatch(GameObject speedPatch);

	public delegate void CharacterEventMovingPlatform(GameObject platform, Vector2 hitDirection);

	public delegate void CharacterEventPickup(Pickup item);

	public delegate void CharacterEventEat(Food food);

	public delegate void CharacterEventGround(GameObject platform, AvarageSpeed speedInfo);
}
