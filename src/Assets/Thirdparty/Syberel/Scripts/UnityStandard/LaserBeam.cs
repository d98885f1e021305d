/*
 * Sizes and animates one half of a laser beam. The sprite's X scale is set from a world length
 * divided by the sprite width and is negated when reversed. TurnOn, TurnOff and the collision
 * calls drive the particles and the DOTween scale tweens. ExecuteInEditMode makes Update, and with
 * it the offshoot rotation, run in the editor as well.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class LaserBeam : MonoBehaviour, ISwitchable
{
	[SerializeField]
	private Laser _laser;

	public ParticleSystem glowyParticles;
	public SpriteRenderer beam;
	public ParticleSystem sparks;
	public ParticleSystem laserOffshoot;
	public bool reversed;

	private Vector2 _spriteSize;
	private bool _collidingWithObject;

	private float _multiplier = 1f;

	public void Awake()
	{
		_spriteSize = beam.sprite.bounds.size;
		if (reversed) _multiplier = -1f;
	}

	public void Start()
	{	
		Vector3 dir = _laser.end.position - _laser.start.position;
		float rot = Mathf.Atan2(dir.y, dir.x);
		// Atan2 gives the start-to-end angle in radians; beams that are not reversed add π so they
		// face the other way.
		if (!reversed) rot += Mathf.PI;
		laserOffshoot.startRotation = -rot;
	}

	public void Update()
	{
		// Running Start again keeps the offshoot angle aligned when the ends move.
		Start();
	}

	public void TurnOn()
	{
		glowyParticles.Play();
		laserOffshoot.Play();
		if (_collidingWithObject == false) {
			ShowSparks();
			// Grows the beam to the full start-to-end length over 0.2 s: a distance of 6 with a
			// sprite 2 wide gives scale 3, or -3 when reversed.
			beam.transform.DOScaleX(getLengthFromPercentage(1f) / _spriteSize.x, 0.2f).OnComplete(HideSparks);
		}
	}

	public void ShowSparks(){
		sparks.Play();
	}

	public void HideSparks(){
		sparks.Stop();
	}

	public void TurnOff()
	{
		glowyParticles.Stop();
		laserOffshoot.Stop();
		SetAsClear();
		beam.transform.DOScaleX(0f, 0.2f);
	}

	public void SetAsColliding(){
		// Kills any running scale tween so it cannot override the length set from the raycast.
		DOTween.Kill(beam.transform);
		ShowSparks();
		_collidingWithObject = true;
	}

	public void SetAsClear(){
		HideSparks();
		_collidingWithObject = false;
	}

	public float getLengthFromPercentage(float percentage)
	{
		float length = Vector3.Distance(_laser.start.position, _laser.end.position) * percentage;
		if (reversed) length *= -1f;
		return length;
	}

	public void SetBeamLength(float length)
	{
		// The extra 0.01 is added before scaling: a length of 2.99 with a sprite width of 2 gives
		// an X scale of 1.5, or -1.5 when reversed.
		length += 0.01f;
		beam.transform.localScale = new Vector3(length / _spriteSize.x * _multiplier, 1f, 1);
	}

	private void PositionParticles()
	{	
		glowyParticles.transform.position = Vector3.Lerp(_laser.start.transform.position,_laser.end.transform.position,0.5f);
		PositionBetweenEnds(glowyParticles.transform, 0.5f);

		Vector2 size = _laser.collider.size;
		size.x = Vector2.Distance(_laser.start.position, _laser.end.position);
		size.y = _laser.laserWidth;
		_laser.collider.size = size;
		glowyParticles.transform.localScale = size;
	}
		
	private void PositionBetweenEnds(Transform element, float atPoint)
	{
		element.transform.position = Vector3.Lerp(_laser.start.transform.position,_laser.end.transform.position,atPoint);
		Vector2 dir = _laser.start.position-_laser.end.position;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		element.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
}
