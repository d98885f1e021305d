/*
 * Drives a lock gate's look: a count label, locked, unlocked and cleared states, and a timed
 * unlock sequence. The sequence runs as a coroutine with DOTween tweens and raises
 * onUnlockAnimationComplete when it finishes. _animating stays true from Unlock until the sequence
 * ends or SetCleared cuts it short, and IsAnimating reports it. Awake must run before SetLocked,
 * which uses the lock icon that Awake caches.
 */
using System;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LockGateVisual : MonoBehaviour
{
    public TextMesh text;
    public GameObject lockContainer;
    public GameObject unlockContainer;
    public SpriteRenderer lockedIcon;
    public Transform topBlock;
    public Transform bottomBlock;
    public LSLockItemWall topWall;
    public LSLockItemWall bottomWall;
    public Color lockedColor;
    public Color clearedColor;
    public ParticleSystem burstParticles;
    public ParticleSystem constantParticles;

    public delegate void CompleteEvent();

    public event CompleteEvent onUnlockAnimationComplete;

    private SpriteRenderer _graphicSymbol;
    private Vector3 _graphicStartPos;
    private bool _animating;

    public void Awake()
    {
        // Expects a child named LockIcon under lockContainer with a SpriteRenderer; its starting
        // local position is kept so SetLocked can put it back.
        _graphicSymbol = lockContainer.transform.Find("LockIcon").GetComponent<SpriteRenderer>();
        _graphicStartPos = _graphicSymbol.transform.localPosition;
    }

    public void SetAmount(int amount)
    {
        text.text = amount.ToString();
    }

    public void SetUnlocked()
    {
        text.gameObject.SetActive(false);
        lockedIcon.transform.localPosition = Vector3.zero;
    }

    public void SetCleared()
    {
        // Stopping the coroutine mid-sequence means the completion event is not raised; DOTween
        // tweens it already started keep running.
        StopAllCoroutines();
        _animating = false;
        unlockContainer.SetActive(true);
        lockContainer.SetActive(false);
    }

    public void SetLocked()
    {
        text.color = Color.white;
        _graphicSymbol.color = Color.white;
        text.gameObject.SetActive(true);
        _graphicSymbol.transform.localPosition = _graphicStartPos;
        lockContainer.transform.localScale = Vector3.one;
    }

    public void Unlock()
    {
        _animating = true;
        StartCoroutine(UnlockAnimation());
    }

    private IEnumerator UnlockAnimation()
    {
        topWall.BreakApart();
        bottomWall.BreakApart();

        // The walls break at 0 s. The icon fades from 1.5 to 1.9 s (a 0.5 s delay plus 0.4 s),
        // while the blocks grow to 1.4 between 1 and 2 s. The blocks fly apart at 2 s and fade
        // from 2.2 to 2.5 s, and the event fires at 2.3 s.
        yield return new WaitForSeconds(1f);

        lockedIcon.DOFade(0f, 0.4f).SetDelay(0.5f);
        topBlock.DOScale(1.4f, 1f);
        bottomBlock.DOScale(1.4f, 1f);

        yield return new WaitForSeconds(1f);

        SoundEffects.script.play("gate-open");
        ProCamera2D.Instance.GetComponent<ProCamera2DShake>().Shake();
        burstParticles.Play();
        constantParticles.gameObject.SetActive(true);
     

        topBlock.GetComponent<SoarEffect>().Stop();
        bottomBlock.GetComponent<SoarEffect>().Stop();
        topBlock.DOBlendableMoveBy(new Vector3(0, 4, 0), 0.5f).SetEase(Ease.OutQuint);
        bottomBlock.DOBlendableMoveBy(new Vector3(0, -4, 0), 0.5f).SetEase(Ease.OutQuint);
        // Each block gets its own random extra twist between -50 and 50 degrees.
        topBlock.DOLocalRotate(new Vector3(0, 0, UnityEngine.Random.Range(-50f, 50)), 0.5f, RotateMode.LocalAxisAdd);
        bottomBlock.DOLocalRotate(new Vector3(0, 0, UnityEngine.Random.Range(-50f, 50)), 0.5f, RotateMode.LocalAxisAdd);

        yield return new WaitForSeconds(0.2f);

        topBlock.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);
        bottomBlock.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);

        yield return new WaitForSeconds(0.1f);

        _animating = false;
        if (onUnlockAnimationComplete != null)
        {
            onUnlockAnimationComplete();
        }
    }

    public bool IsAnimating()
    {
        return _animating;
    }
}
