/*
 * A rating prompt that opens only while the RATE_US key is absent. DontRateEver sets the key,
 * which stops future prompts; RateLater and RateNow just close the window.
 */
using UnityEngine;

public class RateWindow : UIGroup
{
    public override void EnableGroup()
    {
        if (!PlayerPrefs.HasKey("RATE_US"))
        {
            gameObject.SetActive(true);
        }
    }

    public void DontRateEver()
    {
        PlayerPrefs.SetInt("RATE_US", 1);
        gameObject.SetActive(false);
    }

    public void RateLater()
    {
        gameObject.SetActive(false);
    }

    public void RateNow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.rensavia.chichens");
        gameObject.SetActive(false);
    }

}
