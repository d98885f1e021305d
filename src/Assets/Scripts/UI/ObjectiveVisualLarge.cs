/*
 * Popup for a completed objective. It shows a title and a coin reward, scales in, stays, scales
 * out, and raises onAnimationDone when the scale-out ends. setIndicator must be called before
 * startStateAnimation or Skip, because both use the indicator's Animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ObjectiveVisualLarge : MonoBehaviour {
    public delegate void AnimationDone();
    public event AnimationDone onAnimationDone;

    public Text title;
    public Text reward;
    public float showTime = 0.4f;
    public float stayTime = 2f;
    public float hideTime = 0.3f;

    [HideInInspector]
    public ObjectiveLargeIndicator indicator;
    [HideInInspector]
    public Objective objective;
    [HideInInspector]
    public int animationNumber;

    public void SetTitle(string text)
    {
        title.text = text;
    }

    public void SetReward(int coins)
    {
        // Example: 50 is shown as "+50".
        reward.text = "+" + coins;
    }

    public void setIndicator(ObjectiveLargeIndicator objectiveIndicator)
    {
        indicator = objectiveIndicator;
    }

    public void incSortingOrder(int amount)
    {
        // Example: amount 10 with animationNumber 2 raises every child Canvas and Renderer by 12.
        // Each call adds again.
        int inc = amount + animationNumber;
        foreach (Canvas canvas in GetComponentsInChildren<Canvas>())
        {
            canvas.sortingOrder += inc;
        }
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.sortingOrder += inc;
        }
    }

    public void startStateAnimation()
    {
        // The current scale is the target, so the prefab's own scale is kept.
        Vector3 scale = transform.localScale;
        transform.localScale = Vector3.zero;
        transform.DOScale(scale, showTime).SetEase(Ease.OutBack);
        // Both tweens are created now, and the scale-out waits showTime + stayTime. Example: 0.4 +
        // 2 = 2.4 s.
        transform.DOScale(Vector3.zero, hideTime).SetDelay(showTime + stayTime).SetEase(Ease.InQuad).OnComplete(StateAnimationDone);
        indicator.GetComponent<Animation>().Play();
    }

    private void StateAnimationDone()
    {
        if (onAnimationDone != null)
        {
            onAnimationDone();
        }
    }

    public void Skip()
    {
        // Killing the tweens also drops the scale-out's OnComplete, so onAnimationDone is not
        // raised after Skip.
        DOTween.Kill(transform);
        indicator.GetComponent<Animation>().Stop();
        transform.localScale = Vector3.zero;
    }
}
