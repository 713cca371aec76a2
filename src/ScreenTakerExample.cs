using UnityEngine;

/// <summary>
/// A test harness: Space captures the assigned rect and P captures the full screen. Both send the
/// result to PaintPicture, which puts it on a material.
/// </summary>
public class ScreenTakerExample : MonoBehaviour
{

    public Material exampleMaterial;
    public RectTransform rect;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {

            // The capture completes at the end of the frame, so the log below prints before the
            // texture arrives.
            ScreenTaker.instance.CaptureRect(rect,PaintPicture);
            Debug.Log("Rect taken");

        }
        
        if (Input.GetKeyDown(KeyCode.P))
        {
            ScreenTaker.instance.CaptureScreen(PaintPicture);
            Debug.Log("screen taken");
        }
    }

    /// <summary>
    /// This holds the texture currently on the material so the next capture can free it.
    /// </summary>
    Texture2D lastShot;

    void PaintPicture(Texture2D shotTexture)
    {

        // Each capture replaces the material's texture with the newly made one and frees the last.
        if (lastShot != null)
            Destroy(lastShot);
        lastShot = shotTexture;
        exampleMaterial.mainTexture = shotTexture;

    }

}
