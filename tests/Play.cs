// Runs the start (host) as a player does: typed commands on standard input, the screen on standard output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Tests
{
    public sealed class Session : IDisposable
    {
        readonly Process process;

        /// <summary>Starts the game with a save file (a fresh one unless given) and waits out the splash.</summary>
        public Session(string save = null, string share = null)
        {
            Save = save ?? NewSave();
            string args = "\"" + typeof(Host.Program).Assembly.Location + "\" --prompt --prefs \"" + Save + "\"";
            if (share != null) args += " --share \"" + share + "\"";
            process = Process.Start(new ProcessStartInfo("dotnet", args)
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            });
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            Read();
            Do("wait 4");
        }

        public string Save { get; }

        public static string NewSave()
        {
            return Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N") + ".json");
        }

        /// <summary>Types one command and returns what the game printed for it.</summary>
        public string Do(string command)
        {
            process.StandardInput.WriteLine(command);
            return Read();
        }

        /// <summary>Several commands, one a line; returns the last one's output.</summary>
        public string Script(string commands)
        {
            string last = string.Empty;
            foreach (var line in commands.Split('\n')) if (line.Trim().Length > 0) last = Do(line.Trim());
            return last;
        }

        string Read()
        {
            var sb = new StringBuilder();
            while (true)
            {
                int c = process.StandardOutput.Read();
                if (c < 0) break;
                sb.Append((char)c);
                if (sb.Length >= 2 && sb[sb.Length - 2] == '>' && sb[sb.Length - 1] == ' ' && (sb.Length == 2 || sb[sb.Length - 3] == '\n'))
                    return sb.ToString(0, sb.Length - 2).TrimEnd();
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>The first run's tutorial: the egg is tapped and Forest's first chichen revealed.</summary>
        public void FinishTutorial()
        {
            Script("click TutorialEgg\nwait 2\nclick RevealClose\nwait 1");
        }

        public int Coins { get { return Number(Do("show"), @"coins: (\d+)"); } }
        public int Gems { get { return Number(Do("show"), @"gems: (\d+)"); } }

        public static int Number(string screen, string pattern)
        {
            var m = Regex.Match(screen, pattern);
            if (!m.Success) throw new Exception("not on the screen: " + pattern + "\n" + screen);
            return int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
        }

        /// <summary>Garden chichens on the screen as (x, y) by index.</summary>
        public List<(float x, float y)> Chichens(string prefix = "chichen")
        {
            var list = new List<(float, float)>();
            foreach (Match m in Regex.Matches(Do("show"), "^" + prefix + @"[^\n]* at \((-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline))
                list.Add((float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)));
            return list;
        }

        /// <summary>Taps the first chichen where the screen shows it.</summary>
        public string TapChichen(string prefix = "chichen")
        {
            var c = Chichens(prefix)[0];
            return Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", c.x, c.y));
        }

        /// <summary>A key of a save file (its "v" text), or null.</summary>
        public static string Saved(string save, string key)
        {
            var value = JsonNode.Parse(File.ReadAllText(save))[key];
            return value == null ? null : (string)value["v"];
        }

        /// <summary>Writes an int key into a save file (a saved game as a precondition).</summary>
        public static void Saved(string save, string key, int value)
        {
            var json = JsonNode.Parse(File.ReadAllText(save));
            json[key] = new JsonObject { ["t"] = "int", ["v"] = value.ToString(CultureInfo.InvariantCulture) };
            File.WriteAllText(save, json.ToJsonString());
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                // The game may be closing on its own (its quit dialog answered yes).
                try { process.StandardInput.WriteLine("quit"); process.StandardInput.Close(); }
                catch (IOException) { }
                if (!process.WaitForExit(30000)) process.Kill();
            }
            process.Dispose();
        }
    }
}
