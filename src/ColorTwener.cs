/*
 * Flashes a UI graphic to flashColor and fades it back to the colour it had in Awake; PlayTween
 * restarts the fade, and disabling mid-fade restores that colour.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A colour flash: the graphic (an image or a label) takes flashColor and fades back to its own colour over duration.
/// </summary>
public class ColorTwener : MonoBehaviour
{
    [SerializeField] private Graphic target;
    [SerializeField] private Color flashColor = new Color(1f, 0.85f, 0.2f, 1f);
    [SerializeField] private float duration = 0.4f;

    Color baseColor;
    IEnumerator tweenNum;

    void Awake()
    {
        if (target == null)
            target = GetComponent<Graphic>();
        baseColor = target.color;
    }

    public void PlayTween()
    {
        if (!gameObject.activeInHierarchy)
            return;
        // Stops a running flash so that two coroutines never write the colour at once.
        if (tweenNum != null)
            StopCoroutine(tweenNum);
        tweenNum = Flash();
        StartCoroutine(tweenNum);
    }

    IEnumerator Flash()
    {
        float t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            // Lerp clamps past 1; with duration 0.4, t = 0.2 lands halfway back.
            target.color = Color.Lerp(flashColor, baseColor, t / duration);
            yield return null;
        }
        target.color = baseColor;
        tweenNum = null;
    }

    void OnDisable()
    {
        // Disabling stops the coroutine mid-fade, so the colour is restored here.
        if (tweenNum != null)
            target.color = baseColor;
        tweenNum = null;
    }
}
