// Stand-in for the Android Native plugin (AN_Permission, PermissionsManager, AndroidDialog,
// AndroidToast, AndroidNotificationManager, SA.Common.Pattern.Singleton). The system permission
// prompt and dialogs stay open until the host answers them; local notifications are kept until
// their time passes on the device clock (UnbiasedTime), then count as delivered.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        static T instance;

        public static T Instance { get { if (instance == null) instance = new T(); return instance; } }
    }
}

public enum AN_Permission
{
    WRITE_EXTERNAL_STORAGE
}

public enum AN_PermissionState
{
    PERMISSION_GRANTED,
    PERMISSION_DENIED
}

public class AN_GrantPermissionsResult
{
    readonly Dictionary<AN_Permission, AN_PermissionState> state = new Dictionary<AN_Permission, AN_PermissionState>();

    public Dictionary<AN_Permission, AN_PermissionState> RequestedPermissionsState { get { return state; } }
}

public class PermissionsManager : Singleton<PermissionsManager>
{
    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

    /// <summary>The permissions of the open system prompt, or null when none is open.</summary>
    public static AN_Permission[] Pending;

    static readonly HashSet<AN_Permission> granted = new HashSet<AN_Permission>();
    static readonly HashSet<AN_Permission> deniedBefore = new HashSet<AN_Permission>();

    public static bool IsPermissionGranted(AN_Permission permission) { return granted.Contains(permission); }

    /// <summary>Android's rationale check: true once the user has refused it and it is still not granted.</summary>
    public static bool ShouldShowRequestPermission(AN_Permission permission)
    {
        return deniedBefore.Contains(permission) && !granted.Contains(permission);
    }

    /// <summary>Opens the system prompt; nothing is asked when every permission is already granted.</summary>
    public void RequestPermissions(AN_Permission[] permissions)
    {
        if (Array.TrueForAll(permissions, granted.Contains))
        {
            Complete(permissions);
            return;
        }
        Pending = permissions;
        Debug.Log("[Android] permission prompt: " + string.Join(", ", permissions));
    }

    /// <summary>The host's answer to the open prompt (typed "permission grant|deny").</summary>
    public static void Answer(bool grant)
    {
        var asked = Pending;
        if (asked == null)
        {
            Debug.Log("[Android] no permission prompt is open");
            return;
        }
        Pending = null;
        foreach (var p in asked)
        {
            if (grant) granted.Add(p);
            else { granted.Remove(p); deniedBefore.Add(p); }
        }
        Debug.Log("[Android] permission " + (grant ? "granted" : "denied") + ": " + string.Join(", ", asked));
        Complete(asked);
    }

    static void Complete(AN_Permission[] asked)
    {
        var result = new AN_GrantPermissionsResult();
        foreach (var p in asked)
            result.RequestedPermissionsState[p] = granted.Contains(p) ? AN_PermissionState.PERMISSION_GRANTED : AN_PermissionState.PERMISSION_DENIED;
        if (ActionPermissionsRequestCompleted != null) ActionPermissionsRequestCompleted(result);
    }
}

public enum AndroidDialogResult
{
    YES,
    NO
}

public class AndroidDialog
{
    /// <summary>The dialog on screen, or null.</summary>
    public static AndroidDialog Open;

    public event Action<AndroidDialogResult> ActionComplete;
    public string Title { get; private set; }
    public string Message { get; private set; }

    public static AndroidDialog Create(string title, string message)
    {
        var dialog = new AndroidDialog { Title = title, Message = message };
        Open = dialog;
        Debug.Log("[Android] dialog: " + title + " / " + message);
        return dialog;
    }

    /// <summary>The host's answer (typed "answer yes|no"): closes the dialog and reports the result.</summary>
    public void Answer(AndroidDialogResult result)
    {
        if (Open == this) Open = null;
        Debug.Log("[Android] dialog answered " + result);
        if (ActionComplete != null) ActionComplete(result);
    }
}

public static class AndroidToast
{
    /// <summary>Every toast shown, in order.</summary>
    public static readonly List<string> Shown = new List<string>();

    public static void ShowToastNotification(string text)
    {
        Shown.Add(text);
        Debug.Log("[Android] toast: " + text);
    }
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    public class Reminder
    {
        public int Id;
        public string Title, Message;
        public DateTime Time;

        public override string ToString() { return Id + " " + Title + " at " + Time.ToString("yyyy-MM-dd HH:mm:ss"); }
    }

    /// <summary>Reminders set and not yet delivered or cancelled.</summary>
    public static readonly List<Reminder> Pending = new List<Reminder>();

    /// <summary>Reminders whose time has come on the device clock, in the order they came.</summary>
    public static readonly List<Reminder> Delivered = new List<Reminder>();

    /// <summary>Sets a reminder seconds from now on the device clock, under id (replacing one kept
    /// under it) or, without one, under the lowest id not in use; returns the id.</summary>
    public int ScheduleLocalNotification(string title, string message, int seconds, int id = -1)
    {
        Deliver();
        if (id < 0) for (id = 1; Pending.Exists(r => r.Id == id); id++) { }
        Pending.RemoveAll(r => r.Id == id);
        var reminder = new Reminder { Id = id, Title = title, Message = message, Time = UnbiasedTime.Instance.Now().AddSeconds(seconds) };
        Pending.Add(reminder);
        Debug.Log("[Android] notification set: " + reminder + ": " + message);
        return id;
    }

    public void CancelLocalNotification(int id)
    {
        Deliver();
        if (Pending.RemoveAll(r => r.Id == id) > 0) Debug.Log("[Android] notification " + id + " cancelled");
    }

    public void CancelAllLocalNotifications()
    {
        Deliver();
        Pending.Clear();
        Debug.Log("[Android] all local notifications cancelled");
    }

    public void HideAllNotifications() { Debug.Log("[Android] notifications hidden"); }

    /// <summary>Delivers the reminders whose time has passed on the device clock.</summary>
    public static void Deliver()
    {
        var now = UnbiasedTime.Instance.Now();
        foreach (var reminder in Pending.FindAll(r => r.Time <= now))
        {
            Pending.Remove(reminder);
            Delivered.Add(reminder);
            Debug.Log("[Android] notification delivered: " + reminder);
        }
    }
}
