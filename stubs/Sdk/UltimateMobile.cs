// Stand-in for the Ultimate Mobile plugin (UM_ShareUtility, UM_NotificationController): a share
// writes its image and text into OutputFolder as share_N.png / share_N.txt.
using System.IO;
using SA.Common.Pattern;
using UnityEngine;

public static class UM_ShareUtility
{
    /// <summary>Where shares are written; set by the host (default: a folder under the temp path).</summary>
    public static string OutputFolder;

    static int counter;

    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        string folder = string.IsNullOrEmpty(OutputFolder) ? Path.Combine(Path.GetTempPath(), "shares") : OutputFolder;
        Directory.CreateDirectory(folder);
        string file;
        do
        {
            counter++;
            file = Path.Combine(folder, "share_" + counter);
        }
        while (File.Exists(file + ".txt") || File.Exists(file + ".png"));

        File.WriteAllText(file + ".txt", caption + "\n" + message + "\n");
        if (texture != null) File.WriteAllBytes(file + ".png", texture.EncodeToPNG());
        Debug.Log("[UM] shared " + file + ".txt" + (texture != null ? " and .png" : "") + ": " + caption);
    }
}

public class UM_NotificationController : Singleton<UM_NotificationController>
{
    public void CancelAllLocalNotifications() { Debug.Log("[UM] all local notifications cancelled"); }
}
