/*
 * Shows a countdown to Date, measured against UnbiasedTime's clock. The label is rewritten and the
 * icon tween pulses only when the seconds part of the remaining time changes. SetDateTimer has to
 * be called again and again to advance the countdown.
 */
using System;
using UnityEngine;
using TMPro;

public class InGameNotification : MonoBehaviour
{
    public GameObject alertIcon;
    public TextMeshProUGUI label;
    public DateTime Date;
    public ScaleTweener tween;
    int lastSecond = -1;

    public void OnEnable()
    {
        // Each time the object is enabled, the alert icon shows again.
        alertIcon.SetActive(true);
    }

    public void SetLabel(string Data)
    {
        label.text = Data;
    }

    public void SetDateTimer()
    {


        TimeSpan span = (Date - UnbiasedTime.Instance.Now());


        if (span.TotalSeconds > 0)
        {
            if (!label.gameObject.activeInHierarchy)
            {
                label.gameObject.SetActive(true);
            }

            // Caching the last second makes repeated calls within one second cheap. This holds
            // even in hours mode, which doesn't display seconds.
            if (span.Seconds != lastSecond)
            {
                lastSecond = span.Seconds;
                int hours = (int)span.TotalHours;
                if (hours > 0)
                {
                    // With hours left the label shows hours:minutes; the hours count whole days too.
                    label.text = (hours < 10 ? "0" + hours.ToString() : hours.ToString()) + ":" + (span.Minutes < 10 ? "0" + span.Minutes.ToString() : span.Minutes.ToString()) + "h";
                }
                else
                {
                    // Under an hour the format is minutes and seconds: 3 min 7 s gives "03:07s".
                    label.text = (span.Minutes < 10 ? "0" + span.Minutes.ToString() : span.Minutes.ToString()) + ":" + (span.Seconds < 10 ? "0" + span.Seconds.ToString() : span.Seconds.ToString()) + "s";
                }

                if (tween != null && alertIcon)
                {
                    tween.PlayTween();
                }
            }
        }
        else
        {
            // Once Date has passed, only the label hides, and the alert icon keeps its state.
            label.gameObject.SetActive(false);
        }
    }
}
