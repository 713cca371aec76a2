/*
 * Keeps a per-chichen sighting count in PlayerPrefs under the save key plus the chichen's ID.
 * Reporting a chichen raises alerts and the unlock event only on its first sighting.
 */
using UnityEngine;

public static class ChichenLog
{
    static string SaveKey = "CHICHEN_SAVEKEY_";

    public delegate void ChichenLogEvents(ChichenRawData data);

    public static event ChichenLogEvents NewChichenUnlocked;

    private enum ChichenState { locked, unlocked }

    static bool GetIDState(int ID)
    {
        return PlayerPrefs.GetInt(SaveKey + ID) == 0 ? false : true;
    }

    static void UnlockID(ChichenRawData data)
    {
        // The event fires before the count is saved, so its handlers still see this chichen as
        // locked.
        if (!isChichenUnlocked(data.UniqueId))
        {
            CanvasManager.instance.EnableAlert(eMenuAlerts.Log);
            CanvasManager.instance.EnableAlert(eMenuAlerts.MainMenu);
            NewChichenUnlocked?.Invoke(data);
        }
        // Every report adds one: for ID 5, the first report stores 1 and fires the event, and the
        // second stores 2 silently.
        PlayerPrefs.SetInt(SaveKey + data.UniqueId, PlayerPrefs.GetInt(SaveKey + data.UniqueId) + 1);
    }

    public static bool isChichenUnlocked(int ID)
    {
        // IDs 0 and 1 always count as unlocked, so reporting them never fires alerts or the event.
        return ID == 1 || ID == 0 ? true : PlayerPrefs.HasKey(SaveKey + ID);
    }

    public static void ReportChichen(ChichenRawData data)
    {
        UnlockID(data);
    }

}
