/*
 * Reveals a line by tweening the material's _Cutoff value. Awake sets it to 1, and Show tweens it
 * to 0 after delay.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(MeshRenderer))]
public class DrawLineAnimated : MonoBehaviour, IShowHidable {
    public float duration = 0.6f;
    public float delay;

    private float _ratio;

    public void Awake()
    {
        ratio = 1f;
    }

    public void Show()
    {
        DOTween.To(() => ratio, x => ratio = x, 0f, duration).SetDelay(delay).SetEase(Ease.InOutSine);
    }

    public float ratio
    {
        get { return _ratio; }
        set
        {
            _ratio = value;
            // Reading material gives this renderer its own material instance, so other renderers
            // sharing the asset are unaffected.
            GetComponent<MeshRenderer>().material.SetFloat("_Cutoff", _ratio);
        }
    }
}
