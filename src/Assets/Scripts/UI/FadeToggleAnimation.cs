/*
 * Fades a UI Graphic from hiddenColor to shownColor. Awake applies the hidden color, so the
 * Graphic starts in that state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeToggleAnimation : MonoBehaviour, IShowHidable {
    public Color shownColor = Color.white;
    public Color hiddenColor = new Color(1f, 1f, 1f, 0f);
    public float duration = 0.5f;
    public float delay;

    private Graphic _graphic;

    public void Awake()
    {
        _graphic = GetComponent<Graphic>();
        _graphic.color = hiddenColor;
    }

    public void SetShownColor(Color color, bool keepAlpha)
    {
        // The new color takes effect on the next Show; a fade already running keeps its old
        // target.
        shownColor = Tint(shownColor, color, keepAlpha);
    }

    public void SetHiddenColor(Color color, bool keepAlpha)
    {
        hiddenColor = Tint(hiddenColor, color, keepAlpha);
    }

    private Color Tint(Color current, Color color, bool keepAlpha)
    {
        // With keepAlpha only the RGB changes. Example: current alpha 0 with a red tint gives (1,
        // 0, 0, 0).
        if (keepAlpha)
        {
            color.a = current.a;
        }
        return color;
    }

    public void Show()
    {
        // Resetting first makes each Show replay the whole fade, even when the Graphic is already
        // shown.
        _graphic.color = hiddenColor;
        _graphic.DOColor(shownColor, duration).SetDelay(delay).SetEase(Ease.OutQuad);
    }
}
