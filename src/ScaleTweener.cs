using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A scale punch: the object swells by punch and settles back to its own scale over duration.
/// Playing again restarts it; an inactive object doesn't play.
/// </summary>
public class ScaleTweener : MonoBehaviour
{
    [SerializeField] private float punch = 0.2f;
    [SerializeField] private float duration = 0.25f;

    Vector3 baseScale;
    IEnumerator tweenNum;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    public void PlayTween()
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (tweenNum != null)
            StopCoroutine(tweenNum);
        tweenNum = Punch();
        StartCoroutine(tweenNum);
    }

    IEnumerator Punch()
    {
        float t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            float k = (float)Math.Sin(Math.PI * Mathf.Clamp01(t / duration));
            transform.localScale = baseScale * (1 + punch * k);
            yield return null;
        }
        transform.localScale = baseScale;
        tweenNum = null;
    }

    /// <summary>
    /// A punch cut short by hiding leaves no swollen scale behind.
    /// </summary>
    void OnDisable()
    {
        if (tweenNum != null)
            transform.localScale = baseScale;
        tweenNum = null;
    }
}
