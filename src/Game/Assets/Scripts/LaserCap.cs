/*
 * Drives a laser cap's on and off visuals with DOTween tweens: ToggleOn fades the sprites to their
 * on colors, starts the particles and springs the spikes to full scale, and ToggleOff fades back
 * after a 0.1 s delay, stops them and shrinks the spikes to half.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

[ExecuteInEditMode]
public class LaserCap : MonoBehaviour {
    public SpriteRenderer detail;
    public SpriteRenderer spikes;
    public SpriteRenderer cap;
    public Color onColor;
    public Color offColor;

    public Color detailOnColor;
    public Color detailOffColor;

    public ParticleSystem particles;

    public void UpdateParticleSystemLength(float length) {
        float angle = transform.localEulerAngles.z;
        // Lifetime is length over the speed's magnitude, so particles die after covering the
        // length, e.g. length 4 at speed -2 gives 2; negative speed flips the emission direction
        // by 180 degrees.
        if (particles.startSpeed < 0) {
            particles.startLifetime = -(length / particles.startSpeed);
            particles.startRotation = -Mathf.Deg2Rad * (angle + 180);
        } else {
            particles.startLifetime = length / particles.startSpeed;
            particles.startRotation = -Mathf.Deg2Rad * angle;
        }
        
    }

    public void ToggleOn() {
        detail.DOColor(detailOnColor, 0.2f);
        cap.DOColor(onColor, 0.2f);

        if (!particles.isPlaying) {
            particles.Play();
        }
        spikes.transform.DOScale(1.0f, 0.3f).SetEase(Ease.OutBack).SetDelay(0.1f);

        StartCoroutine("Pulse");
    }

    IEnumerator Pulse() {
        while (true) {
            float totalTime = 0.12f;
            yield return new WaitForSeconds(totalTime);
        }
    }

    public void ToggleOff() {
        detail.DOColor(detailOffColor, 0.2f).SetDelay(0.1f);
        cap.DOColor(offColor, 0.2f).SetDelay(0.1f);

        if (!particles.isStopped) {
            particles.Stop();
        }

        // The string form matches the StartCoroutine("Pulse") call, which is required for stopping
        // it by name.
        StopCoroutine("Pulse");

        spikes.transform.DOScale(0.5f, 0.2f).SetEase(Ease.OutQuad);
    }
}
