/*
 * Captures the whole screen or the screen area under a RectTransform into a new Texture2D. The
 * first instance to wake is exposed as the static instance. Each capture runs as a coroutine that
 * waits for the end of the frame, copies pixels and hands the texture to the callback, which then
 * owns it.
 */
using System;
using System.Collections;
using UnityEngine;

public class ScreenTaker : MonoBehaviour
{
    public static ScreenTaker instance;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    public void CaptureScreen(Action<Texture2D> onShotComplete, TextureFormat format = TextureFormat.RGB24)
    {

        StartCoroutine(ScreenCapture(onShotComplete, format));

    }

    public void CaptureRect(RectTransform screenArea, Action<Texture2D> onShotComplete, TextureFormat format = TextureFormat.RGB24, Camera camera = null)
    {

        StartCoroutine(RectCapture(screenArea, onShotComplete, camera, format));

    }

    IEnumerator ScreenCapture(Action<Texture2D> onShotComplete, TextureFormat format)
    {

        // The size is fixed from the screen size when the call is made, one frame step before the
        // pixels are read.
        var shot = new Texture2D(Screen.width, Screen.height, format, false);

        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
        // completed frame.
        yield return new WaitForEndOfFrame();
        
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Apply uploads the copied pixels so the texture can be drawn.
        shot.Apply();

        onShotComplete?.Invoke(shot);

    }

    IEnumerator RectCapture(RectTransform screenArea, Action<Texture2D> onShotComplete, Camera camera, TextureFormat format)
    {

        Vector3[] corners = new Vector3[4];
        // The corners are filled bottom-left, top-left, top-right, bottom-right, so indices 0 and
        // 2 give the rectangle's minimum and maximum.
        screenArea.GetWorldCorners(corners);

        Debug.Log(corners[0]);
        Debug.Log(corners[2]);

        // The camera argument maps the corners; Camera.main does when none is given.
        Camera view = camera != null ? camera : Camera.main;
        Vector2 screenMin = view.WorldToScreenPoint(corners[0]);
        Vector2 screenMax = view.WorldToScreenPoint(corners[2]);

        Debug.Log(screenMin);
        Debug.Log(screenMax);

        // If screenMin is (100,50) and screenMax is (500,350), the texture is 400 by 300.
        // Fractional sizes are rounded here, while the read rectangle below keeps the raw floats.
        var shot = new Texture2D(Mathf.RoundToInt(screenMax.x - screenMin.x), Mathf.RoundToInt(screenMax.y - screenMin.y), format, false);

        yield return new WaitForEndOfFrame();

        shot.ReadPixels(new Rect(screenMin.x, screenMin.y, screenMax.x - screenMin.x, screenMax.y - screenMin.y),0,0);

        shot.Apply();

        onShotComplete?.Invoke(shot);

    }

}
