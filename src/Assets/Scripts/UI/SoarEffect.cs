/*
 * Bobs the object up and down around its starting local position by amplitude, with speed setting
 * the rate of the sine. Stop freezes the object where it is.
 */
using UnityEngine;

public class SoarEffect : MonoBehaviour
{
    public float amplitude = 0.1f;
    public float speed = 2f;
    private Vector3 _startPos;

    private void Start()
    {
        _startPos = transform.localPosition;
    }

    private void Update()
    {
        transform.localPosition = _startPos + Vector3.up * Mathf.Sin(Time.time * speed) * amplitude;
    }

    public void Stop()
    {
        enabled = false;
    }
}
