/*
 * Fades a UI image's alpha from near full to zero over duration, one step per frame; PLayTween
 * restarts the fade, and the coroutine kept in tweenNum lets a replay stop the earlier run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A glow that shows at full alpha and fades out over duration.
/// </summary>
public class ImageAlphaTweener : MonoBehaviour
{
    [SerializeField] private Image target;
    [SerializeField] private float duration = 0.5f;

    IEnumerator tweenNum;

    void Awake()
    {
        if (target == null)
            target = GetComponent<Image>();
    }

    public void PLayTween()
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (tweenNum != null)
            StopCoroutine(tweenNum);
        tweenNum = Fade();
        StartCoroutine(tweenNum);
    }

    IEnumerator Fade()
    {
        float t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            // Alpha falls linearly: with duration 0.5, at t = 0.25 it is 0.5; Clamp01 in SetAlpha
            // holds an overshooting last frame at 0.
            SetAlpha(1 - t / duration);
            yield return null;
        }
        SetAlpha(0);
        tweenNum = null;
    }

    void SetAlpha(float alpha)
    {
        Color c = target.color;
        target.color = new Color(c.r, c.g, c.b, Mathf.Clamp01(alpha));
    }
}
