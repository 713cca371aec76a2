/*
 * Runs three checks on every physics step, each only after the tutorial is over and enough travels
 * are done, and shows or hides entries of the notifications array. The daily reward check is
 * passed on to DailyRewardUI. The golden chichen check stores a time four hours ahead on first use
 * and shows its notification once that time has passed. The deal check stores a one-day display
 * window and a six-day cycle end, then shows the deal with a timer until the window ends. Once the
 * cycle has ended it sets Starter_Pack and clears START_DATE_SET, so the next step schedules a
 * fresh cycle.
 */
using Facebook.Unity;
using System;
using UnityEngine;

/// <summary>
/// Each value is used as an index into GamePopUps.notifications, so the inspector array must list
/// its entries in this order.
/// </summary>
public enum eGamePopNotifications
{
    easterWorld = 0,
    deal = 1,
    goldenChicken = 2,
    DailyReward = 3,
    FullInventory = 4,
    FriendRequest = 5
}
public class GamePopUps : MonoBehaviour {
    public InGameNotification[] notifications;
    public GameObject DealPopUp;
    public static GamePopUps instance;
    public DailyRewardUI dailyReward;
    public KiipReward GoldenChichenReward;
    const string NextDealKey = "NEXTDEAL";
    const string NextGoldenChichenKey = "NEXTGOLDDATE";
    void Awake()
    {
        // Set on Awake so other scripts can call EnableNotification and DisableNotification
        // through the static instance.
        instance = this;
    }
    private void FixedUpdate()
    {
        CheckDailyReward();
        CheckPromotionNotification();
        CheckGoldenReward();
    }
    void CheckDailyReward()
    {
        // The reward UI decides for itself whether a reward is due; this only gates it on tutorial
        // completion and at least 5 travels.
        if(TutorialManager.onTutorial == false && EggsManager.instance.TravelCount >= 5)
        {
            dailyReward.CheckDailyReward();
        }
    }

    private void CheckGoldenReward()
    {
        if (TutorialManager.onTutorial == false && EggsManager.instance.TravelCount >= 5)
        {
            // A stored value of DateTime.MinValue counts as never scheduled, so the first eligible
            // step starts the four-hour wait.
            if (DateEvents.GetDate(NextGoldenChichenKey) == DateTime.MinValue)
            {
                DateEvents.UpdateDatePair(NextGoldenChichenKey, UnbiasedTime.Instance.Now().AddHours(4));
                 
            }
            else
            {
                // Once the stored time has passed, the golden chichen notification is shown again
                // on every step. The date is not moved forward here.
                if (DateEvents.GetDate(NextGoldenChichenKey) < UnbiasedTime.Instance.Now())
                {
                    notifications[(int)eGamePopNotifications.goldenChicken].gameObject.SetActive(true);
                }
            }
        }
    }

    void CheckPromotionNotification()
    {
        // The deal needs 7 travels, two more than the other two checks.
        if (TutorialManager.onTutorial == false && EggsManager.instance.TravelCount >= 7)
        {
            // START_DATE_SET marks a running deal cycle. Clearing the notification's Date forces
            // it to be reloaded from the new stored value just below.
            if (PlayerPrefs.HasKey("START_DATE_SET") == false)
            {
                PlayerPrefs.SetInt("START_DATE_SET", 1);
                DateEvents.UpdateDatePair("DEAL_NOTIFICATION", UnbiasedTime.Instance.Now().AddDays(1));
                DateEvents.UpdateDatePair(NextDealKey, UnbiasedTime.Instance.Now().AddDays(6));
                notifications[(int)eGamePopNotifications.deal].Date = DateTime.MinValue;
            }
            // The notification's Date caches DEAL_NOTIFICATION so stored prefs are read only when
            // the cache is empty.
            if(notifications[(int)eGamePopNotifications.deal].Date == DateTime.MinValue)
            {
                 notifications[(int)eGamePopNotifications.deal].Date = DateEvents.GetDate("DEAL_NOTIFICATION");
            }
            
            // Example: first scheduled at 10:00 on day 1, the deal shows with a countdown until
            // 10:00 on day 2. It is then hidden until 10:00 on day 7, when a new cycle begins.
            if (UnbiasedTime.Instance.Now() < notifications[(int)eGamePopNotifications.deal].Date)
            {
                if (notifications[(int)eGamePopNotifications.deal].gameObject.activeInHierarchy == false)
                {
                    notifications[(int)eGamePopNotifications.deal].gameObject.SetActive(true);
                }
                notifications[(int)eGamePopNotifications.deal].SetDateTimer();
                    
            }
            else
            {
                // The cached Date is not reset here. The next step sees no START_DATE_SET and
                // schedules new dates.
                if (DateEvents.GetDate(NextDealKey) < UnbiasedTime.Instance.Now())
                {
                    PlayerPrefs.SetInt("Starter_Pack", 1);
                    PlayerPrefs.DeleteKey("START_DATE_SET");
                }
                notifications[(int)eGamePopNotifications.deal].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The enum value is cast straight to an array index, so the array must hold an entry at that
    /// position.
    /// </summary>
    public void EnableNotification(eGamePopNotifications notification)
    {
        notifications[(int)notification].gameObject.SetActive(true);
    }

    public void DisableNotification(eGamePopNotifications notification)
    {
        notifications[(int)notification].gameObject.SetActive(false);
    }
}
