/*
 * Shows a countdown on a TextMeshPro label. EnableTimer stores the start and end times and starts
 * the timer, then on each physics tick FixedUpdate rewrites the label from getTimeLeft, which
 * measures against UnbiasedTime. GetTimeFill gives the fraction still remaining, for a fill
 * display.
 */
using System;
using UnityEngine;
using TMPro;

public class GameLabelTimer : MonoBehaviour
{
    TextMeshProUGUI _label;
    TextMeshProUGUI label
    {
        get
        {
            if (_label == null)
            {
                _label = GetComponent<TextMeshProUGUI>();
            }
            return _label;
        }
    }
    bool Running = false;
    DateTime endTime;
    DateTime startTime;

    public string getTimeLeft()
    {
        if (endTime > UnbiasedTime.Instance.Now())
        {
            var timeLeft = endTime - UnbiasedTime.Instance.Now();

            if (timeLeft.Hours > 0)
            {
                label.color = Color.white;
                // With an hour or more left it shows hours and zero-padded minutes, so 1 h 5 min
                // left gives "1:05m".
                return timeLeft.Hours.ToString() + ":" + (timeLeft.Minutes <= 9 ? "0" + timeLeft.Minutes : timeLeft.Minutes.ToString()) + "m";
            }
            if (timeLeft.Minutes > 0)
            {
                label.color = Color.white;
                // For example, 2 min 7 s left gives "2:07", while anything under a minute falls
                // through to the "0:42s" form below.
                return timeLeft.Minutes.ToString() + ":" + (timeLeft.Seconds <= 9 ? "0" + timeLeft.Seconds : timeLeft.Seconds.ToString());
            }

            label.color = Color.white;
            return "0:" + (timeLeft.Seconds <= 9 ? "0" + timeLeft.Seconds : timeLeft.Seconds.ToString()) + "s";
        }

        // Once endTime has passed, the label goes blank.
        return string.Empty;
    }

    public float GetTimeFill()
    {
        // InverseLerp clamps to 0..1: with 600 s in total and 150 s left it returns 0.25, and it
        // reaches 0 at endTime.
        return Mathf.InverseLerp(0, (float)(endTime - startTime).TotalSeconds, (float)(endTime - UnbiasedTime.Instance.Now()).TotalSeconds);
    }

    public void EnableTimer(DateTime StartTime, DateTime EndTime)
    {
        endTime = EndTime;
        startTime = StartTime;

        Running = true;

        gameObject.SetActive(true); 
    }

    void FixedUpdate()
    {
        if (Running)
        {
            label.text = getTimeLeft();
        }
        else
        {
            label.text = string.Empty;
        }
    }
}
