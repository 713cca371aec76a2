/*
 * Ties the app lifecycle to notification scheduling through NotificationsState. On Awake and on
 * regaining focus, the pending main notification is cancelled on the device. On losing focus or
 * quitting, eggs are scheduled, the stored main notification is handed to the device, and the one-
 * and two-week reminders are replaced. The first instance becomes the static instance, and later
 * ones do not overwrite it.
 */
using Google2u;
using SA.Common.Pattern;
using UnityEngine;

public class NotificationsActions : MonoBehaviour
{
    public static NotificationsActions instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        NotificationsState.CancelMainNotification();
    }

    public void ClearAllNotifications()
    {
        NotificationsState.CancelAllNotifications();
    }

    public void ScheduleNotification()
    {
        // The 60 goes to the int overload, which passes it straight on as the time value of
        // ScheduleLocalNotification.
        NotificationsState.ScheduleNotification("test", "content", 60);
    }

    public void ScheduleNotification(int time)
    {
        // Here time counts minutes from UnbiasedTime's clock, and the date string doubles as the
        // notification text.
        var scheduleTime = UnbiasedTime.Instance.Now().AddMinutes(time);
        NotificationsState.ScheduleMainNotification("Debug notification", scheduleTime.ToString(), scheduleTime);
    }

    private void OnApplicationQuit()
    {
        var notificationTitle = "Chichens";
        var notificationText = LanguageWizard.GetGameText(GameTexts.rowIds.notif_general);
        // ScheduleEggs runs first; ActivateMainNotification then does nothing unless an active
        // notification is stored.
        EggsManager.instance.ScheduleEggs();
        NotificationsState.ActivateMainNotification(notificationTitle, notificationText);
        NotificationsState.ScheduleOneWeekNotification();
        NotificationsState.ScheduleTwoWeekNotification();
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        var notificationTitle = "Chichens";
        var notificationText = LanguageWizard.GetGameText(GameTexts.rowIds.notif_general);
        // Focus loss runs the same steps as quitting, so the reminders are set even if the app is
        // killed without OnApplicationQuit.
        if (hasFocus)
        {
            NotificationsState.CancelMainNotification();
        }
        else
        {
            EggsManager.instance.ScheduleEggs();
            NotificationsState.ActivateMainNotification(notificationTitle, notificationText);
            NotificationsState.ScheduleOneWeekNotification();
            NotificationsState.ScheduleTwoWeekNotification();
        }
    }
}
