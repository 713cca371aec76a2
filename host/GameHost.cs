// The start's player loop: runs the game frame by frame and carries out one typed command at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public class GameHost
    {
        /// <summary>
        /// Once true it stays true, and Frames runs no more frames.
        /// </summary>
        public bool Quit { get; private set; }
        /// <summary>
        /// How far `show` has read the growing lists of toasts, opened links and delivered
        /// reminders, so each one is printed once.
        /// </summary>
        int toastsSeen, urlsSeen, remindersSeen;

        public GameHost(string prefsFile, string shareFolder)
        {
            // Set before the scene loads, so the game reads and saves its prefs in this file.
            PlayerPrefs.FilePath = prefsFile;
            if (shareFolder != null) UM_ShareUtility.OutputFolder = shareFolder;
            Scenes.Register();
            SceneManager.LoadScene(0);
            // One frame, so the first scene is set up before the first command.
            Frames(1);
        }

        /// <summary>Runs the game for a while on its own clock (fixed 0.02 s frames).</summary>
        public void Frames(int count)
        {
            // Stops as soon as the game quits, even partway through a longer wait.
            for (int i = 0; i < count && !Quit; i++)
            {
                // A request to the promo service takes real time while frames take almost none.
                WWW.WaitPending();
                // The frame runs first. Scene changes it asked for are applied after it, and input
                // injected by a command is ended only once this frame has seen it.
                Engine.Frame();
                SceneManager.ProcessPending();
                Input.EndFrame();
                // A quit asked for by the game closes the same way as the `quit` command.
                if (Application.QuitRequested) Close();
            }
        }

        /// <summary>
        /// Seconds become whole frames, never fewer than one. With 0.02 s frames, 1.5 s is 75
        /// frames and 0.001 s is 1 frame. Math.Round sends exact halves to the even count.
        /// </summary>
        public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / Time.fixedStep))); }

        /// <summary>Carries out one command line; returns what it prints.</summary>
        public string Do(string line)
        {
            // Everything from '#' on is a comment, so no command can carry a '#' in its text.
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return string.Empty;
            // rest keeps the line's inner spacing, unlike words: "type Name  Bob  Smith" gives
            // rest "Name  Bob  Smith".
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : string.Empty;
            switch (words[0].ToLowerInvariant())
            {
                case "show":
                    return Show();
                case "click":
                {
                    var button = Find<Button>(rest);
                    if (button == null) return "no button " + rest;
                    if (!button.Click()) return rest + " is not interactable";
                    Frames(1);
                    return string.Empty;
                }
                case "tap":
                {
                    // Takes world coordinates, as `show` prints them, turned into a screen point
                    // through the main camera.
                    var world = new Vector3(Number(words[1]), Number(words[2]), 0);
                    Input.Touch(Camera.main.WorldToScreenPoint(world));
                    Frames(1);
                    return string.Empty;
                }
                case "type":
                {
                    string name = words[1];
                    var field = Find<TMP_InputField>(name);
                    if (field == null) return "no input field " + name;
                    // rest begins with the field's name, so the text is what follows it: "type
                    // Name Bob Smith" submits "Bob Smith".
                    field.Submit(rest.Substring(name.Length).Trim());
                    Frames(1);
                    return string.Empty;
                }
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Frames(1);
                    return string.Empty;
                case "wait":
                    Wait(Number(words[1]));
                    return string.Empty;
                case "later":
                    // Time away from the game: the app loses focus before the clock moves and gets it back after.
                    Engine.Broadcast("OnApplicationFocus", false);
                    Engine.Broadcast("OnApplicationPause", true);
                    UnbiasedTime.Skip(TimeSpan.FromMinutes(Number(words[1])));
                    Engine.Broadcast("OnApplicationPause", false);
                    Engine.Broadcast("OnApplicationFocus", true);
                    Frames(1);
                    return string.Empty;
                case "answer":
                    if (AndroidDialog.Open == null) return "no dialog is open";
                    // Any word but "yes" answers NO.
                    AndroidDialog.Open.Answer(words[1] == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
                    Frames(1);
                    // Answering can make the game quit within that frame.
                    return Quit ? "bye" : string.Empty;
                case "permission":
                    if (PermissionsManager.Pending == null) return "no permission is asked";
                    // Any word but "grant" denies.
                    PermissionsManager.Answer(words[1] == "grant");
                    Frames(1);
                    return string.Empty;
                case "quit":
                    Close();
                    return "bye";
                default:
                    return "unknown command " + words[0];
            }
        }

        void Close()
        {
            // Runs once, so the quit broadcast and the prefs save are not repeated when both the
            // game and the `quit` command close.
            if (Quit) return;
            Engine.Broadcast("OnApplicationQuit");
            // Saved after the broadcast, so values written on quit are kept.
            PlayerPrefs.Save();
            Quit = true;
        }

        /// <summary>
        /// Invariant culture, so "0.5" parses the same on any machine.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>The component on the active object named by its path ("Canvas/Shop/Buy") or its unique name.</summary>
        public static T Find<T>(string name) where T : Component
        {
            // Matches by plain name, by full path, or by the tail of a path after a '/':
            // "Shop/Buy" finds "Canvas/Shop/Buy". Objects without a T are skipped, and among the
            // rest the first in Engine.Objects wins.
            var found = Engine.Objects.Where(o => o.activeInHierarchy && (o.name == name || Path(o) == name || Path(o).EndsWith("/" + name)))
                .Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
            return found.Count > 0 ? found[0] : null;
        }

        public static string Path(GameObject go)
        {
            var parts = new List<string>();
            // Walks up to the root, inserting each name at the front, so a Buy under Shop under
            // Canvas gives "Canvas/Shop/Buy".
            for (var t = go.transform; t != null; t = t.parent) parts.Insert(0, t.gameObject.name);
            return string.Join("/", parts);
        }

        /// <summary>The screen as text.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("coins: " + Inventory.GetCoinCount() + "  gems: " + Inventory.GetGemCount()
                + "  eggnergy: " + UserStats.eggnergy + "/" + UserStats.GetLimitEggnergy()
                + "  world: " + WorldManager.currentWorld + " " + WorldSelector.currentSide);
            if (Garden.instance != null)
            {
                var list = Garden.instance.spawnedChichensList;
                for (int i = 0; i < list.Count; i++)
                {
                    var c = list[i];
                    // Inactive chichens are skipped, but i still counts them, so the printed
                    // number is the position in the list.
                    if (!c.gameObject.activeInHierarchy) continue;
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "chichen {0}: {1} at ({2:0.0}, {3:0.0}) {4}",
                        i, c.chichenName, c.transform.position.x, c.transform.position.y, c.currentAction));
                }
            }
            foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                var c = go.GetComponent<ChichenController>();
                // Chichens outside the garden list are the room's. An object with a chichen is
                // never also listed as tappable.
                if (c != null && (Garden.instance == null || !Garden.instance.spawnedChichensList.Contains(c)))
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "room chichen: {0} at ({1:0.0}, {2:0.0}) {3} hp {4}",
                        c.chichenName, c.transform.position.x, c.transform.position.y, c.currentAction, c.stats.hp));
                else if ((go.layer == Build.InteractableLayer || go.layer == Build.DoorLayer) && go.GetComponent<Collider2D>() != null)
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "tappable: {0} at ({1:0.0}, {2:0.0})", go.name, go.transform.position.x, go.transform.position.y));
            }
            if (EggsManager.instance != null && EggsManager.instance.eggs != null)
                foreach (var egg in EggsManager.instance.eggs)
                {
                    // Locked wins over everything, then empty, then ready. A filled slot that is
                    // not hatchable shows its time left.
                    string state = egg.isLocked ? "locked" : !egg.filled ? "empty" : egg.isHatchable ? "ready" : FormatLeft(egg.GetOpenSpan());
                    sb.AppendLine("egg slot " + egg.ID + ": " + state);
                }
            var panels = Scenes.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name).ToList();
            sb.AppendLine("open: " + (panels.Count == 0 ? "-" : string.Join(", ", panels)));
            foreach (var go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                var text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<Text>()?.text ?? go.GetComponent<TMP_InputField>()?.text;
                // Line breaks become " | " so each text stays on one line.
                if (!string.IsNullOrEmpty(text)) sb.AppendLine(Path(go) + ": " + text.Replace("\n", " | "));
            }
            // System pop-ups: toasts and opened links since the last look, reminders, the open dialog and the permission prompt.
            for (; toastsSeen < AndroidToast.Shown.Count; toastsSeen++) sb.AppendLine("toast: " + AndroidToast.Shown[toastsSeen]);
            for (; urlsSeen < Application.OpenedUrls.Count; urlsSeen++) sb.AppendLine("opened: " + Application.OpenedUrls[urlsSeen]);
            // The device's reminders: those delivered since the last look, and those still to come.
            AndroidNotificationManager.Deliver();
            for (; remindersSeen < AndroidNotificationManager.Delivered.Count; remindersSeen++)
                sb.AppendLine("reminder delivered: " + AndroidNotificationManager.Delivered[remindersSeen]);
            foreach (var reminder in AndroidNotificationManager.Pending) sb.AppendLine("reminder pending: " + reminder);
            // Kiip moments saved so far (the SDK shows its poptart over the game for each).
            if (Kiip.SavedMoments.Count > 0) sb.AppendLine("kiip moments: " + string.Join(", ", Kiip.SavedMoments));
            // The debug tools: the example shot (keys P and Space) and the test ads.
            var example = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<ScreenTakerExample>()).FirstOrDefault(e => e != null);
            var shot = example?.exampleMaterial.mainTexture;
            if (shot != null) sb.AppendLine("debug shot: " + shot.width + "x" + shot.height);
            if (UnityEngine.Advertisements.Advertisement.Shown > 0) sb.AppendLine("ads shown: " + UnityEngine.Advertisements.Advertisement.Shown);
            if (AndroidDialog.Open != null) sb.AppendLine("dialog: " + AndroidDialog.Open.Title + " - " + AndroidDialog.Open.Message + " (answer yes|no)");
            if (PermissionsManager.Pending != null) sb.AppendLine("permission asked: " + string.Join(", ", PermissionsManager.Pending) + " (permission grant|deny)");
            return sb.ToString().TrimEnd();
        }

        static string FormatLeft(TimeSpan span)
        {
            // Minutes are not folded into hours, so 3725 s gives "62m05s left". Zero or less reads
            // "ready".
            return span.TotalSeconds <= 0 ? "ready" : ((int)span.TotalMinutes) + "m" + span.Seconds.ToString("00") + "s left";
        }
    }
}
