/*
 * Swings the transform around Z by sin(time * speed + offset) * rotationAmount degrees, so it
 * stays within ±rotationAmount. Start gives each instance a random offset in [-3, 3] and scales
 * its speed by 0.6 to 1.4. Hide squashes Y to zero over 0.2 s.
 */
using UnityEngine;
using DG.Tweening;

public class LockLine : MonoBehaviour
{
    private float _startRotation;
    public float speed;
    public float rotationAmount;

    private void Start()
    {
        _startRotation = UnityEngine.Random.Range(-3f,3f);
        speed = speed * UnityEngine.Random.Range(.6f,1.4f);
    }

    private void Update()
    {
        float startTime = Time.timeSinceLevelLoad * speed;
        float yRot = Mathf.Sin(startTime + _startRotation);
        yRot *= rotationAmount;
        this.transform.localEulerAngles = new Vector3 (0,0,yRot);
    }

    public void Hide(float delay = 0f)
    {
        transform.DOScaleY(0f,0.2f).SetDelay(delay);
    }
}
