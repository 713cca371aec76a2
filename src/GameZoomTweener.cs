using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The zoom kick of a chichen hit: the game camera closes in by zoom (a fraction of its view) and
/// opens back over duration.
/// </summary>
public class GameZoomTweener : MonoBehaviour
{
    [SerializeField] private Camera zoomCamera;
    [SerializeField] private float zoom = 0.05f;
    [SerializeField] private float duration = 0.15f;

    float baseSize;
    IEnumerator tweenNum;

    void Awake()
    {
        if (zoomCamera == null)
            zoomCamera = GetComponent<Camera>();
        baseSize = zoomCamera.orthographicSize;
    }

    public void PlayTween()
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (tweenNum != null)
            StopCoroutine(tweenNum);
        tweenNum = Zoom();
        StartCoroutine(tweenNum);
    }

    IEnumerator Zoom()
    {
        float t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            float k = (float)Math.Sin(Math.PI * Mathf.Clamp01(t / duration));
            zoomCamera.orthographicSize = baseSize * (1 - zoom * k);
            yield return null;
        }
        zoomCamera.orthographicSize = baseSize;
        tweenNum = null;
    }

    void OnDisable()
    {
        if (tweenNum != null)
            zoomCamera.orthographicSize = baseSize;
        tweenNum = null;
    }
}
