/*
 * Keeps one main notification whose device id and date survive restarts in PlayerPrefs, plus
 * fixed-id reminders, all sent to Android local notifications. ScheduleMainNotification only
 * records a time under id -1. Nothing reaches the device until ActivateMainNotification schedules
 * it and stores the returned id. The ScheduleNotification overloads narrow DateTime to TimeSpan to
 * whole seconds, each checking the enabled flag. activeNotificationChangedEvent reports changes,
 * and reports null after a clear.
 */
using System;
using Google2u;
using UnityEngine;

public static class NotificationsState
{
    public delegate void NotificationsEvent(GameNotification notification);

    public const string NOTIFICATIONS_ENABLED_KEY = "NOTIFICATIONS_ENABLED";

    public const string NOTIFICATION_ACTIVE_ID_KEY = "NOTIFICATION_ACTIVE_ID";
    public const string NOTIFICATION_ACTIVE_DATE_KEY = "NOTIFICATION_ACTIVE_DATE";

    public static event NotificationsEvent activeNotificationChangedEvent;

    /// <summary>
    /// Only a cache; the notificationsEnabled getter reloads it from PlayerPrefs on every read.
    /// </summary>
    private static bool _notificationsEnabled = true;
    private static GameNotification _activeNotification;


    public static GameNotification activeNotification
    {
        get
        {
            // Restored lazily on first read, and only when both keys exist. Otherwise both keys
            // are deleted, so a half-written pair is never reused.
            if (_activeNotification == null)
            {
                if (PlayerPrefs.HasKey(NOTIFICATION_ACTIVE_ID_KEY))
                {
                    if (PlayerPrefs.HasKey(NOTIFICATION_ACTIVE_DATE_KEY))
                    {
                        int id = PlayerPrefs.GetInt(NOTIFICATION_ACTIVE_ID_KEY);
                        // Expects the format written by UpdateActiveNotification with
                        // date.ToString().
                        DateTime date = DateTime.Parse(PlayerPrefs.GetString(NOTIFICATION_ACTIVE_DATE_KEY));
                        _activeNotification = new GameNotification(id, date);
                    }
                    else
                    {
                        ClearActiveNotification();
                    }
                }
                else
                {
                    ClearActiveNotification();
                }
            }

            return _activeNotification;
        }
        set
        {
            // UpdateActiveNotification then persists the value and raises the event, except for an
            // id of -1.
            _activeNotification = value;
            UpdateActiveNotification();
        }
    }

    public static bool notificationsEnabled
    {
        get
        {
            // A missing key counts as enabled and is written as 1.
            if (!PlayerPrefs.HasKey(NOTIFICATIONS_ENABLED_KEY))
            {
                PlayerPrefs.SetInt(NOTIFICATIONS_ENABLED_KEY, 1);
            }

            _notificationsEnabled = PlayerPrefs.GetInt(NOTIFICATIONS_ENABLED_KEY) == 1 ? true : false;
            return _notificationsEnabled;
        }
        set
        {
            _notificationsEnabled = value;
            // Turning notifications off cancels everything, including the main record; turning
            // them on reschedules nothing.
            if (_notificationsEnabled == false)
            {
                CancelAllNotifications();
            }

            PlayerPrefs.SetInt(NOTIFICATIONS_ENABLED_KEY, _notificationsEnabled ? 1 : 0);
        }
    }

    public static void ScheduleMainNotification(string title, string content, DateTime time)
    {
        if (notificationsEnabled == false)
        {
            return;
        }

        // Times already past are ignored.
        if (time < UnbiasedTime.Instance.Now())
        {
            return;
        }

        if (activeNotification != null)
        {
            // A new time never replaces a later stored one. With 20:00 stored, a request for 18:00
            // returns here, while 22:00 cancels the stored id and replaces it.
            if (activeNotification.date > time)
            {
                return;
            }

            CancelNotificationsById(activeNotification.id);
        }

        // Id -1 marks the notification as not yet on the device. The setter therefore neither
        // saves it nor raises the event, so the event is raised explicitly below.
        int notId = -1;

        activeNotification = new GameNotification(notId, time);
        if (activeNotificationChangedEvent != null)
        {
            activeNotificationChangedEvent(activeNotification);
        }
    }

    public static int ScheduleNotification(string title, string content, DateTime time)
    {
        if (notificationsEnabled == false)
        {
            return -1;
        }

        // A past time yields a negative span, which is passed on unchanged.
        TimeSpan localtimespan = time - UnbiasedTime.Instance.Now();
        return ScheduleNotification(title, content, localtimespan);
    }

    public static int ScheduleNotification(string title, string content, TimeSpan time)
    {
        if (notificationsEnabled == false)
        {
            return -1;
        }

        // The cast truncates, so 90.7 seconds becomes 90.
        int seconds = (int)time.TotalSeconds;
        return ScheduleNotification(title, content, seconds);
    }

    public static int ScheduleNotification(string title, string content, int time)
    {
        if (notificationsEnabled == false)
        {
            return -1;
        }

        // The device's local notifications keep the reminder and give the id it can be cancelled by.
        return AndroidNotificationManager.Instance.ScheduleLocalNotification(title, content, time);
    }


    private static void UpdateActiveNotification()
    {
        if (activeNotification.id == -1 || activeNotification == null)
        {
            return;
        }

        if (activeNotificationChangedEvent != null)
        {
            activeNotificationChangedEvent(activeNotification);
        }

        // These two keys are what the activeNotification getter reads back after a restart.
        PlayerPrefs.SetInt(NOTIFICATION_ACTIVE_ID_KEY, activeNotification.id);
        PlayerPrefs.SetString(NOTIFICATION_ACTIVE_DATE_KEY, activeNotification.date.ToString());
    }

    public static void CancelMainNotification()
    {
        if (activeNotification == null)
        {
            return;
        }

        // Only the device notification is cancelled; the stored record stays, so
        // ActivateMainNotification can reschedule it for the same date.
        CancelNotificationsById(activeNotification.id);
    }

    public static void ActivateMainNotification(string title, string content)
    {
        if (activeNotification == null)
        {
            return;
        }

        // Returns -1 when notifications are disabled. The setter then stores that id without
        // persisting it, but a real id is saved.
        int id = ScheduleNotification(title, content, activeNotification.date);
        activeNotification = new GameNotification(id, activeNotification.date);
    }

    public static void ClearActiveNotification()
    {
        // Reads the backing field because the getter's lazy load itself calls this method.
        if (_activeNotification != null)
        {
            CancelNotificationsById(_activeNotification.id);
        }

        PlayerPrefs.DeleteKey(NOTIFICATION_ACTIVE_ID_KEY);
        PlayerPrefs.DeleteKey(NOTIFICATION_ACTIVE_DATE_KEY);

        _activeNotification = null;

        if (activeNotificationChangedEvent != null)
        {
            activeNotificationChangedEvent(null);
        }
    }

    public static void CancelAllNotifications()
    {
        // Goes through both notification controllers, hides notifications already shown, and then
        // drops the main record.
        UM_NotificationController.Instance.CancelAllLocalNotifications();
        AndroidNotificationManager.Instance.CancelAllLocalNotifications();
        AndroidNotificationManager.Instance.HideAllNotifications();
        ClearActiveNotification();
    }

    public static void CancelNotificationsById(int id)
    {
        AndroidNotificationManager.Instance.CancelLocalNotification(id);
    }

    public static void ScheduleOneWeekNotification()
    {
        // A fixed id lets each call cancel the previous reminder before scheduling, so repeated
        // focus loss leaves only one pending.
        int notId = 7;
        CancelNotificationsById(notId);
        ScheduleNotificationWithId(notId, GameTexts.rowIds.notif_general, UnbiasedTime.Instance.Now().AddDays(7));
    }

    public static void ScheduleTwoWeekNotification()
    {
        int notId = 15;
        CancelNotificationsById(notId);
        ScheduleNotificationWithId(notId, GameTexts.rowIds.notif_general, UnbiasedTime.Instance.Now().AddDays(14));
    }

    /// <summary>
    /// For the next daily reward, at the time DailyRewardUI has just saved for it.
    /// </summary>
    public static void ScheduleDailyRewardNotification()
    {
        int notId = 5859;
        CancelNotificationsById(notId);
        ScheduleNotificationWithId(notId, GameTexts.rowIds.notif_daily, DateEvents.GetDate(DailyRewardUI.key));
    }

    /// <summary>
    /// Unlike the ScheduleNotification overloads, this passes the id to the device explicitly and
    /// returns nothing.
    /// </summary>
    private static void ScheduleNotificationWithId(int id, GameTexts.rowIds content, DateTime time)
    {
        if (notificationsEnabled == false)
        {
            return;
        }

        // Rounded up, so the reminder never comes before its time (the daily one at 0:00).
        int seconds = (int)Math.Ceiling((time - UnbiasedTime.Instance.Now()).TotalSeconds);
        AndroidNotificationManager.Instance.ScheduleLocalNotification("Chichens", LanguageWizard.GetGameText(content), seconds, id);
    }
}
