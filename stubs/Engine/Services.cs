// Stand-in for the Unity engine's device services (PlayerPrefs, Debug, Application, Screen, SystemInfo,
// Input) and the service namespaces the game imports (Analytics, Advertisements, EventSystems,
// SocialPlatforms, Networking). The host feeds input and reads what the game asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Saved settings, written through to FilePath (a JSON file) on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        /// <summary>The save file; setting it loads it (empty when missing). Null keeps prefs in memory only.</summary>
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                if (value == null) return;
                values.Clear();
                if (!File.Exists(value)) return;
                using (var doc = JsonDocument.Parse(File.ReadAllText(value)))
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        string type = p.Value.GetProperty("t").GetString(), v = p.Value.GetProperty("v").GetString();
                        values[p.Name] = type == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : type == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }

        /// <summary>Writes the file whole (through a temporary file, so a crash never leaves half a save).</summary>
        public static void Save()
        {
            if (filePath == null) return;
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (var pair in values)
                {
                    w.WriteStartObject(pair.Key);
                    w.WriteString("t", pair.Value is int ? "int" : pair.Value is float ? "float" : "string");
                    w.WriteString("v", pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            Directory.CreateDirectory(dir);
            string temp = filePath + ".tmp";
            File.WriteAllBytes(temp, stream.ToArray());
            File.Move(temp, filePath, true);
        }
    }

    public static class Debug
    {
        static TextWriter output;

        /// <summary>Where the log goes (standard error unless the host sets another writer, e.g. TextWriter.Null).</summary>
        public static TextWriter Output { get { return output ?? Console.Error; } set { output = value; } }

        public static void Log(object message) { Write("Log", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }

        static void Write(string kind, object message) { Output.WriteLine("[" + kind + "] " + (message == null ? "Null" : message.ToString())); }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>Every URL the game opened, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>Set by Application.Quit; the host then closes the app (OnApplicationQuit, prefs saved).</summary>
        public static bool QuitRequested;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            OpenedUrls.Add(url);
        }
        public static void Quit() { QuitRequested = true; }
    }

    public enum ScreenOrientation { LandscapeLeft = 3 }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "device-0001"; } }
    }

    public enum KeyCode { Escape = 27, Space = 32, P = 112 }
    public enum TouchPhase { Began }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
        internal Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
    }

    /// <summary>Input of the current frame. The host presses keys and touches, runs Engine.Frame(), then calls EndFrame().</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        /// <summary>Follows the last touch, as on a phone.</summary>
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>The key goes down for the next frame only.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        /// <summary>A finger touches the screen (pixels, origin bottom-left) for the next frame only.</summary>
        public static void Touch(Vector2 screenPosition)
        {
            touches.Add(new UnityEngine.Touch(touches.Count, screenPosition, TouchPhase.Began));
            mousePosition = screenPosition;
        }
        public static void EndFrame() { keysDown.Clear(); touches.Clear(); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { CustomEvent(customEventName, null); }
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string entry = customEventName;
            if (eventData != null) entry += " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}";
            Debug.Log("Analytics " + entry);
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Ads are ready once initialized; a shown ad plays at once.</summary>
    public static class Advertisement
    {
        static bool initialized;
        /// <summary>How many ads were shown.</summary>
        public static int Shown;

        public static void Initialize(string gameId) { initialized = true; Debug.Log("Ads initialized " + gameId); }
        public static bool IsReady() { return initialized; }
        public static void Show()
        {
            Shown++;
            Debug.Log("Ad shown");
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scene's event system. The host's taps land in the world (UI is pressed by name), so no pointer is over UI.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}

// Imported by the game's scripts; nothing in them is used.
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Networking { }
