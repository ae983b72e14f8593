// Shared helper: one game through the host's Session on a data folder of its own.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Host;

namespace Game.Tests
{
    public sealed class Play
    {
        /// <summary>prefs.json of a player who has been through the tutorial (the Game scene opens).</summary>
        public const string Returning = "{\"Int\":{\"Tutorials\":1}}";

        public readonly string Dir;
        public Session Game;
        /// <summary>The game's debug output (standard error) since this Play began.</summary>
        public readonly StringWriter Log = new StringWriter();

        /// <summary>A new empty folder under the temp path; prefs.json written when given (null: a first run).</summary>
        public static string NewDir(string prefs = Returning)
        {
            string dir = Path.Combine(Path.GetTempPath(), "cricket-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            if (prefs != null) File.WriteAllText(Path.Combine(dir, "prefs.json"), prefs);
            return dir;
        }

        public Play(string dir = null, string build = "Free", int seed = 1)
        {
            Dir = dir ?? NewDir();
            Console.SetError(Log);
            Game = new Session(Dir, build, seed);
        }

        /// <summary>A returning player's game past the loading scene: the main menu.</summary>
        public static Play Menu(string build = "Free", int seed = 1, string dir = null)
        {
            var p = new Play(dir ?? NewDir(), build, seed);
            p.Run("wait 3.1");
            return p;
        }

        /// <summary>Menu, Play, past the missions page and the bowler details: the gameplay screen, bowling.</summary>
        public static Play Match(string build = "Free", int seed = 1, string dir = null)
        {
            Play p = Menu(build, seed, dir);
            p.Run("click PlayButton", "wait 0.2", "click BackGround", "wait 0.2", "click BackGround");
            return p;
        }

        /// <summary>Runs the commands in turn; returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            return string.Concat(commands.Select(c => Game.Execute(c)));
        }

        public string Show() { return Run("show"); }

        /// <summary>Waits for the next ball to reach the hit zone, then swipes after the delay (s).</summary>
        public string Hit(string swipe = "0 200", double delay = 0.06)
        {
            return Run("waitball", "wait " + delay.ToString(System.Globalization.CultureInfo.InvariantCulture), "swipe " + swipe);
        }

        /// <summary>Plays on (0.2 s at a time, at most the given seconds) until the canvas is shown; returns the last show.</summary>
        public string WaitFor(string canvas, double seconds = 20)
        {
            string show = Show();
            for (double t = 0; t < seconds && !Shown(show, canvas) && !Game.Quit; t += 0.2) show = Run("wait 0.2", "show");
            return show;
        }

        /// <summary>The game started again on the same data folder (the app closed and reopened).</summary>
        public Play Restart(string build = "Free", int seed = 1)
        {
            if (!Game.Quit) Run("quit");
            Game = new Session(Dir, build, seed);
            return this;
        }

        /// <summary>Contents of a file in the data folder ("" when missing).</summary>
        public string Kept(string file)
        {
            string path = Path.Combine(Dir, file);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>An int kept in prefs.json (0 when missing, as PlayerPrefs.GetInt).</summary>
        public int Pref(string key)
        {
            JsonElement ints, value;
            string text = Kept("prefs.json");
            return text != "" && JsonDocument.Parse(text).RootElement.TryGetProperty("Int", out ints) && ints.TryGetProperty(key, out value) ? value.GetInt32() : 0;
        }

        public void Write(string file, string text) { File.WriteAllText(Path.Combine(Dir, file), text); }

        /// <summary>The text shown as "name = text" in a show output, or null when not shown.</summary>
        public static string Text(string show, string name)
        {
            string line = show.Split('\n').FirstOrDefault(l => l.StartsWith("  " + name + " = "));
            return line == null ? null : line.Substring(name.Length + 5);
        }

        /// <summary>The component T of a live scene object (null when none).</summary>
        public static T Find<T>() where T : UnityEngine.Component
        {
            return UnityEngine.EngineHost.AllObjects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Whether a canvas of this name is shown (a line of its own in a show output).</summary>
        public static bool Shown(string show, string canvas)
        {
            return show.Split('\n').Contains(canvas);
        }
    }
}
