/*
 * Turns character events into visual reactions. Handlers such as onGroundLeave, onPickup and
 * onObjectiveCompleted drive the spine's length and wobble tweens, horn light colors, decal
 * pulses, particles and Animator triggers. FixedUpdate pushes the tail links while grounded and
 * tilts the head in the air. LateUpdate schedules random blinks and smiles and feeds grounded and
 * speed to the Animator. Pause events stop the Animator, and the subscriptions made in Start are
 * removed in OnDestroy.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
	[SerializeField]
	private CharacterBehaviour _character;

	public Spine spine;

	public BodyBase bodyBase;

	public BodyFur bodyFur;

	public CharacterDecal decal;

	public HornLights lights;

	public ParticleSystem _objectiveParticles;

	private Animator _animation;

	[SerializeField]
	private float _straigtenTailAngle = 35f;

	private float _blinkTime;

	private float _smileTime;

	private Transform _cachedTransform;

	public void Awake()
	{
		// Unparents the particle system and resets its scale; LateUpdate moves it to the
		// character's position each frame.
		_objectiveParticles.transform.parent = null;
		_objectiveParticles.transform.localScale = Vector3.one;
	}

	public void Start()
	{
		// Blink and smile each fire at their own random time 2–12 s ahead and are rescheduled the
		// same way in LateUpdate.
		_blinkTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(2f, 12f);
		_smileTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(2f, 12f);
		_animation = gameObject.GetComponent<Animator>();
		_cachedTransform = transform;
		spine.stretchRatio = spine.defaultRatio;
		LevelObjectives.script.onObjectiveCompleted += onObjectiveCompleted;
		Pause.script.onPause += OnPause;
		Pause.script.onResume += OnResume;
	}

	private void OnPause()
	{
		_animation.speed = 0f;
	}

	private void OnResume()
	{
		_animation.speed = 1f;
	}

	public void OnDestroy()
	{
		LevelObjectives.script.onObjectiveCompleted -= onObjectiveCompleted;
		Pause.script.onPause -= OnPause;
		Pause.script.onResume -= OnResume;
	}

	private void onObjectiveCompleted(Objective objective)
	{
		lights.flashColor(4);
		// The first call has no delay, so it kills any running wobble and rises to 0.2 in 0.1 s.
		// The second is delayed 1 s, so it does not kill the first and eases back to 0 over 0.5 s.
		spine.changeWobble(0.2f, 0.1f, Ease.InOutSine);
		spine.changeWobble(0f, 0.5f, Ease.InOutSine, 1f);
		decal.colorize(decal.color1, decal.color2, 2, decal.curveYoyo, 0.2f);
		SoundEffects.script.play("objective-complete-realtime-1", -1f, true, 1f);
		_objectiveParticles.Emit(100);
	}

	private void Emit100PariclesTest()
	{
		onObjectiveCompleted(null);
	}

	public void onCharacterStartsWalking()
	{
	}

	public void onGroundEnter(GameObject go, AvarageSpeed speedInfo)
	{
		spine.killTweenerLength();
		// changeLength skips its kill when a delay is given, so the running length tween is killed
		// here before the delayed return to defaultRatio.
		spine.changeLength(spine.defaultRatio, 0.6f, Ease.InOutSine, 0.2f);
		lights.changeToColor(0, 0.3f);
	}

	public void onDeath(Danger.TYPES type, Collider2D other)
	{
		// Spikes, lasers and bounds play the break-apart death; every other type goes straight to
		// deathAnimationDone.
		switch (type)
		{
		case Danger.TYPES.SPIKES:
		case Danger.TYPES.LASER:
		case Danger.TYPES.BOUNDS:
			deathBySpikes(other);
			break;
		default:
			deathAnimationDone();
			break;
		}
	}

	public void onJumpForceHasPeaked()
	{
		spine.changeLength(spine.defaultRatio * 0.9f, 2f, Ease.OutElastic);
	}

	public void onGroundLeave()
	{
		// Brings the next blink 3 s closer, so leaving the ground tends to trigger a blink sooner.
		SubtractFromBlinkTime(3f);
		lights.changeToColor(3, 0.3f);
		spine.changeLength(0.8f, 1.8f, Ease.OutElastic);
	}

	public void onPickup(Pickup pickup)
	{
		pickup.removeAtPosition(transform.Find("character-mouth-1").position);
		spine.changeWobble(0.2f, 0.1f, Ease.InOutSine);
		spine.changeWobble(0f, 0.5f, Ease.InOutSine, 1f);
		lights.flashColor(2);
		decal.colorize(decal.color1, decal.color2, 2, decal.curveYoyo, 0.2f);
	}

	public void onEat(Food food, float eatForce)
	{
		_animation.SetTrigger("eat");
		food.eat(_cachedTransform.position, eatForce);
	}

	public void onBeforeExit()
	{
		lights.turnOffHorns();
	}

	public void onExit()
	{
	}

	public void onFlipper(GameObject flipper)
	{
		_objectiveParticles.Emit(50);
	}

	private void deathBySpikes(Collider2D other)
	{
		_animation.SetTrigger("death-by-spikes");
		lights.Die();
		spine.killTweenerWobble();
		addDeathParticles();
		bodyBase.gameObject.SetActive(false);
		if (bodyFur != null)
		{
			bodyFur.gameObject.SetActive(false);
		}
		decal.gameObject.SetActive(false);
		// Zero-delay Invokes run these on a later frame rather than inside this call;
		// deathAnimationDone follows 2 s later.
		Invoke("applyBreakApartEffect", 0f);
		Invoke("addDeathParticles", 0f);
		Invoke("addDeathDust", 0f);
		Invoke("deathAnimationDone", 2f);
	}

	private void addDeathDust()
	{
		// Places a random death sentence from TextEffect slightly below and left of the character.
		TextEffect.script.write(TextEffect.script.getRndSentenceDeath(), null).transform.position = transform.position + new Vector3(-0.2f, -0.4f);
	}

	private void addDeathParticles()
	{
		GetComponent<ParticleInstantiator>().apply(transform.position, Quaternion.Euler(new Vector3(0f, 0f, _character.getAngleJustBeforeJumpRounded())));
	}

	private void applyBreakApartEffect()
	{
		_character.gameObject.GetComponent<BreakapartEffect>().apply(UnityEngine.Random.Range(5, 10), 0f, 50f, 100f, 100f);
	}

	private void deathAnimationDone()
	{
	}

	public void FixedUpdate()
	{
		if (!Pause.script.IsPaused())
		{
			// While grounded and past the start tap, pushes the tail links toward the body angle
			// minus 90°, offset by _straigtenTailAngle to a side set by facing. Example: a body at
			// 0°, unflipped, gives -125°.
			if (_character.isGrounded() && !_character.states.isState("AWAITING_START_TAP"))
			{
				Vector2 forceFromAngle = MathUtils.getForceFromAngle(_character.transform.rotation.eulerAngles.z - 90f + (spine.isFlipped() ? _straigtenTailAngle : -_straigtenTailAngle), 0.1f);
				spine.setVelocity(forceFromAngle, 1f);
			}
			rotateHead();
		}
	}

	public void LateUpdate()
	{
		if (Time.timeSinceLevelLoad > _blinkTime)
		{
			_blinkTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(2f, 12f);
			EyesBlink();
		}
		if (Time.timeSinceLevelLoad > _smileTime)
		{
			_smileTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(2f, 12f);
			Smile();
		}
		_objectiveParticles.transform.position = _character.transform.position;
		_animation.SetBool("grounded", _character.isGrounded());
		_animation.SetFloat("speed", _character.speedInfo.getMaxDeltaDirection());
	}

	private void rotateHead()
	{
		if (_character.isInTheAir())
		{
			float angleJustBeforeJumpRounded = _character.getAngleJustBeforeJumpRounded();
			float minTilt = -25f;
			float maxTilt = 60f;
			Vector2 force = _character.speedInfo.getVelocityRealtime() * 800f;
			// The tilt axis depends on the rounded surface angle at take-off. At 0 or 360 the tilt
			// follows vertical velocity, and at 180 it follows vertical velocity negated. At 270
			// it follows horizontal velocity, and at any other angle horizontal velocity negated.
			// Each tilt is clamped to -25..60. Example: from 0° with force.y 30 the target is 30°;
			// with force.y 100 it clamps to 60°.
			float headAngle = (angleJustBeforeJumpRounded == 0f || angleJustBeforeJumpRounded == 360f) ? (angleJustBeforeJumpRounded + MathUtils.limitTo(force.y * 1f, minTilt, maxTilt)) : ((angleJustBeforeJumpRounded == 270f) ? (angleJustBeforeJumpRounded + MathUtils.limitTo(force.x * 1f, minTilt, maxTilt)) : ((angleJustBeforeJumpRounded == 180f) ? (angleJustBeforeJumpRounded + MathUtils.limitTo(force.y * -1f, minTilt, maxTilt)) : (angleJustBeforeJumpRounded + MathUtils.limitTo(force.x * -1f, minTilt, maxTilt))));
			// Moves 16.6% of the way toward the target each physics step, scaled by
			// PerformanceDetect's correction factor.
			_cachedTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.LerpAngle(transform.rotation.eulerAngles.z, headAngle, 0.166f * PerformanceDetect.script.getForceCorrection())));
		}
		else
		{
			// On the ground the head just follows its parent.
			_cachedTransform.localRotation = Quaternion.identity;
		}
	}

	private void SubtractFromBlinkTime(float val)
	{
		_blinkTime -= val;
	}

	private void EyesBlink()
	{
		_animation.SetTrigger("blink");
	}

	private void Smile()
	{
		_animation.SetTrigger("smile");
	}
}
