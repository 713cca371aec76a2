// Stand-in for the UnbiasedTime plugin: the device clock. It runs with the engine loop's clock
// (Time.time) from the wall clock at first use, or from where the host's saved clock stood (Resume),
// and the host moves it forward with Skip (time away).
using System;
using UnityEngine;

public class UnbiasedTime
{
    static readonly UnbiasedTime instance = new UnbiasedTime();
    static DateTime? start;
    static TimeSpan skipped;

    public static UnbiasedTime Instance { get { return instance; } }

    /// <summary>The clock the host kept beside a save: it goes on from there, never before the wall clock.</summary>
    public static void Resume(DateTime saved) { if (saved > DateTime.Now) skipped = saved - DateTime.Now; }

    /// <summary>The host's "later MINUTES".</summary>
    public static void Skip(TimeSpan span) { skipped += span; }

    public DateTime Now()
    {
        if (start == null) start = DateTime.Now - TimeSpan.FromSeconds(Time.time);
        return start.Value + TimeSpan.FromSeconds(Time.time) + skipped;
    }
}
