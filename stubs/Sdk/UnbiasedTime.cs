// Stand-in for the UnbiasedTime plugin: the device clock. It runs with the engine loop's clock
// (Time.time) from Start, and the host moves it forward with Skip (time spent away).
using System;
using UnityEngine;

public class UnbiasedTime
{
    static readonly UnbiasedTime instance = new UnbiasedTime();
    static DateTime? start;

    public static UnbiasedTime Instance { get { return instance; } }

    /// <summary>The device time at engine time 0; by default the wall clock at first use.</summary>
    public static DateTime Start
    {
        get
        {
            if (start == null) start = DateTime.Now - TimeSpan.FromSeconds(Time.time);
            return start.Value;
        }
        set { start = value; }
    }

    /// <summary>Time skipped so far (the host's "later MINUTES").</summary>
    public static TimeSpan Offset { get; private set; }

    public static void Skip(TimeSpan span) { Offset += span; }

    public DateTime Now() { return Start + TimeSpan.FromSeconds(Time.time) + Offset; }
}
