// Stand-in for the IronSource ads SDK (IronSource.Agent, IronSourceEvents): a rewarded video that
// plays at once and rewards; the events are raised during showRewardedVideo().
using System;
using UnityEngine;

/// <summary>
/// Rewarded video counts as available as soon as init names its unit, unlike the IronSource SDK,
/// which needs an ad loaded first; showing one raises ended, rewarded and closed at once inside the
/// call, or show-failed when none is available.
/// </summary>
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
}

public class IronSourcePlacement { }

public class IronSourceError { }

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void Ended() { if (onRewardedVideoAdEndedEvent != null) onRewardedVideoAdEndedEvent(); }
    internal static void Rewarded(IronSourcePlacement p) { if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(p); }
    internal static void Closed() { if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent(); }
    internal static void ShowFailed(IronSourceError e) { if (onRewardedVideoAdShowFailedEvent != null) onRewardedVideoAdShowFailedEvent(e); }
}

public class IronSource
{
    static readonly IronSource agent = new IronSource();
    bool rewardedVideoReady;

    public static IronSource Agent { get { return agent; } }

    public void init(string appKey, params string[] adUnits)
    {
        rewardedVideoReady = Array.IndexOf(adUnits, IronSourceAdUnits.REWARDED_VIDEO) >= 0;
        Debug.Log("[IronSource] init " + appKey + " (" + string.Join(", ", adUnits) + ")");
    }

    public bool isRewardedVideoAvailable() { return rewardedVideoReady; }

    /// <summary>The video plays through: ended, rewarded, then closed.</summary>
    public void showRewardedVideo()
    {
        if (!isRewardedVideoAvailable())
        {
            Debug.Log("[IronSource] no rewarded video to show");
            IronSourceEvents.ShowFailed(new IronSourceError());
            return;
        }
        Debug.Log("[IronSource] rewarded video played");
        IronSourceEvents.Ended();
        IronSourceEvents.Rewarded(new IronSourcePlacement());
        IronSourceEvents.Closed();
    }

    public void onApplicationPause(bool isPaused)
    {
        Debug.Log("[IronSource] " + (isPaused ? "paused" : "resumed"));
    }
}
