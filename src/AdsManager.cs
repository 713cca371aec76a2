/*
 * Wraps IronSource rewarded video ads. Awake initializes the SDK, and Start registers the first
 * instance and subscribes to the SDK's ad events. The adPlaying flag is shared by the show
 * methods, FixedUpdate and the SDK handlers. The show methods set it, and the close, end, fail and
 * reward events clear it. A rewarded finish runs the one-shot callback stored by ShowRewardedAd.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public delegate void AdEvent(int count);
    public static event AdEvent DailyCoinsGiven;
    public static event AdEvent DailyGemsGiven;

    public static AdsManager instance;
    bool adLastCheckedReady;

    public bool adPlaying;


    /// <summary>
    /// The SDK is asked on every read, so the value reflects availability at that moment.
    /// </summary>
    public bool isAdReady
    {
        get
        {
            return (IronSource.Agent.isRewardedVideoAvailable());
        }
    }

    private void Awake()
    {

        // The key is chosen by whether the player runs on iPhone; every other platform, editor
        // included, gets the second key.
        IronSource.Agent.init(Application.platform == RuntimePlatform.IPhonePlayer ? "IRONSOURCE_IOS_APP_KEY" : "IRONSOURCE_ANDROID_APP_KEY", new string[] { IronSourceAdUnits.REWARDED_VIDEO });

    }

    // Start is called before the first frame update
    void Start()
    {
        // The first AdsManager to reach Start becomes the instance, but later copies still
        // subscribe to the SDK events below.
        if (instance == null)
        {
            instance = this;
        }

        IronSourceEvents.onRewardedVideoAdClosedEvent += IronSourceVideoEnd;
        IronSourceEvents.onRewardedVideoAdEndedEvent += IronSourceVideoEnd;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += IronSourceAdFinished;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += IronSourceVideoEnd;
    }

    void FixedUpdate()
    {
        // This runs every physics step while no ad plays, so any rotation an ad caused is undone
        // once adPlaying clears.
        if (!adPlaying && Screen.orientation != ScreenOrientation.LandscapeLeft)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public void ShowVideo()
    {

        // Nothing starts unless the SDK has a video and no ad from either show method is running.
        if (isAdReady && !adPlaying)
        {
            adPlaying = true;
            IronSource.Agent.showRewardedVideo();
        }

    }

    static System.Action FinishedCallBack;

    /// <summary>
    /// Like ShowVideo, this path sets adPlaying, so the orientation lock is off during this ad and
    /// no second ad starts.
    /// </summary>
    public void ShowRewardedAd(System.Action finishCallback)
    {
        if (isAdReady && !adPlaying)
        {
            adPlaying = true;
            FinishedCallBack = finishCallback;
            IronSource.Agent.showRewardedVideo();
        }
    }

    /// <summary>
    /// This runs only when the SDK reports a reward. It clears the flag before GiveReward so the
    /// callback may start another ad.
    /// </summary>
    public void IronSourceAdFinished(IronSourcePlacement placement)
    {
        adPlaying = false;
        adLastCheckedReady = false;
        GiveReward();
    }

    /// <summary>
    /// This clears the flag and runs the stored callback without any SDK event.
    /// </summary>
    public void VideoEnd()
    {
        adPlaying = false;
        GiveReward();
    }

    /// <summary>
    /// Both overloads only clear adPlaying, so closing, ending or failing to show an ad releases
    /// the lock without paying a reward.
    /// </summary>
    void IronSourceVideoEnd(IronSourceError value = null)
    {
        adPlaying = false;
    }
    void IronSourceVideoEnd()
    {
        adPlaying = false;
    }


    void GiveReward()
    {

        // The callback is cleared before it runs, so a later reward never calls it again.
        if (FinishedCallBack != null)
        {
            System.Action callback = FinishedCallBack;
            FinishedCallBack = null;
            callback();
        }

    }

    private void OnApplicationPause(bool isPaused)
    {
        // The SDK needs the app's pause state passed through to it.
        IronSource.Agent.onApplicationPause(isPaused);
    }

}
