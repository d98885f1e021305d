/*
 * Tracks a 2D rigidbody's motion on each physics step in two ways: a raw per-step displacement,
 * and a velocity averaged over windows longer than 0.3 seconds. Getters expose both, plus the
 * transform's z rotation.
 */
using UnityEngine;

public class AvarageSpeed : MonoBehaviour {

	private Vector3 _velocity;
	private Vector3 _velocityRealtime;
	private Transform _cachedTransform;
	private Rigidbody2D _cachedRigidbody;
	private Vector3 _oldPos;
	private float _magnitude;
	private float _magnitudeRealtime;
	private Vector3 _oldPosRealtime;

	/// <summary>
	/// Starting at float.MaxValue forces a calculation on the first step. MaxValue plus a small
	/// delta stays MaxValue, so that first velocity is divided by MaxValue and comes out about
	/// zero.
	/// </summary>
	private float _timeSinceLastSpeedCalculation = float.MaxValue;

	public void Awake() {
		_cachedTransform = transform;
		_cachedRigidbody = GetComponent<Rigidbody2D>();
	}

	public void FixedUpdate() {
		if (Time.deltaTime > 0) {
			calcRealtime();
			calcAvarage();
		}
	}

	private void calcAvarage() {
		_timeSinceLastSpeedCalculation += Time.deltaTime;
		if (_timeSinceLastSpeedCalculation > 0.3f) {
			float dt = _timeSinceLastSpeedCalculation;
			_timeSinceLastSpeedCalculation = 0;
			Vector3 newPos = _cachedRigidbody.position;
			_velocity = (newPos - _oldPos) / dt;
			_oldPos = newPos;
			_magnitude = _velocity.magnitude;
		}
	}

	private void calcRealtime() {
		Vector3 newPos = _cachedRigidbody.position;
		// This is not divided by time, so it is the distance moved in one physics step rather than
		// units per second.
		_velocityRealtime = newPos - _oldPosRealtime;
		_oldPosRealtime = newPos;
		_magnitudeRealtime = _velocityRealtime.magnitude;
	}

	public Vector3 getVelocityRealtime() {
		return _velocityRealtime;
	}

	public float getMagnitudeRealtime() {
		return _magnitudeRealtime;
	}

	public float getMagnitude() {
		return _magnitude;
	}

	public Vector3 getVelocity() {
		return _velocity;
	}

	public float getPlayerDirection() {
		return _cachedTransform.eulerAngles.z;
	}

	public float getMaxDeltaDirection() {
		// Returns the largest absolute axis of the averaged velocity, so (3, -4) gives 4.
		return Mathf.Max(Mathf.Abs(_velocity.x), Mathf.Abs(_velocity.y));
	}

}
