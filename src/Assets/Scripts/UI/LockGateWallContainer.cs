/*
 * Records each wall piece's start position and scale in Start, animates the pieces in Unlock, and
 * restores them in ResetPos. ResetPos stops a running Unlock first and relies on the arrays that
 * Start fills.
 */
using UnityEngine;
using System.Collections;

public class LockGateWallContainer : MonoBehaviour
{


    [SerializeField]
    private Transform[] _wallPiece;
    private Vector3[] _startPosition;
    private Vector3[] _startScale;

    [SerializeField]
    private AnimationCurve _stretchCurve;

    [SerializeField]
    private float _animSpeed = 0.55f;
    [SerializeField]
    private float _delay = 0.2f;

    // Use this for initialization
    void Start()
    {
        _startPosition = new Vector3[_wallPiece.Length];
        _startScale = new Vector3[_wallPiece.Length];
        for (int i = 0; i < _wallPiece.Length; i++)
        {
            _startPosition[i] = _wallPiece[i].localPosition;
            _startScale[i] = _wallPiece[i].localScale;
        }
    }

    public void ResetPos()
    {
        StopAllCoroutines();
        for (int i = 0; i < _wallPiece.Length; i++)
        {
            _wallPiece[i].localPosition = _startPosition[i];
            _wallPiece[i].localScale = _startScale[i];
        }
    }

    public IEnumerator Unlock()
    {
        yield return new WaitForSeconds(_delay);
        float t = 0;
        float stretchCurveFloat = 0;
        do
        {
            stretchCurveFloat = _stretchCurve.Evaluate(t);
            for (int i = 0; i < _wallPiece.Length; i++)
            {
                _wallPiece[i].localPosition = Vector3.Lerp(Vector3.zero, _startPosition[i], stretchCurveFloat);
                // Pieces move out from the container origin to their start spot by the curve
                // value, while 1 - curve + t/(i+3) is added to their X scale. With the curve at 0
                // and t at 0, a piece sits at the origin and is 1 unit wider. At the end, with the
                // curve at 1 and t near 1, piece 0 keeps about +1/3 and piece 3 about +1/6.
                _wallPiece[i].localScale = _startScale[i] + Vector3.right * (-stretchCurveFloat + 1 + t / (i + 3));
            }
            // At an _animSpeed of 0.55, t reaches 1 after about 1.8 s; the do-while always updates
            // at least one frame.
            t += (Time.deltaTime * _animSpeed);
            yield return null;
        } while (t < 1f);
    }
}
