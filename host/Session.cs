// One game in process: the engine reset, the scenes registered, scene 0 loaded; then typed commands, each played
// through frames of EngineHost.FrameTime. Execute returns what a command prints on standard output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public class Session
    {
        static readonly Vector3 sCentre = new Vector3(640f, 360f, 0f);

        public bool Quit { get { return EngineHost.QuitRequested; } }

        public Session(string dataDir, string build, int seed)
        {
            EngineHost.DataPath = dataDir;
            EngineHost.Reset();
            Platform.NativeSide.Reset();
            Platform.Analytics.Reset();
            UnityEngine.Random.InitState(seed);
            Scenes.Register((eEXTERNAL_Build_Type)Enum.Parse(typeof(eEXTERNAL_Build_Type), build, true));
            EngineHost.LoadScene(0);
        }

        public string Execute(string commandLine)
        {
            string[] w = commandLine.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#") || Quit) return "";
            string arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / EngineHost.FrameTime)); return "";
                    case "click": return Click(arg);
                    case "type": return Type(arg);
                    case "key":
                        KeyCode key;
                        if (!Enum.TryParse(arg, true, out key)) return "no key " + arg + "\n";
                        EngineHost.PressKey(key);
                        Frames(1);
                        return "";
                    case "swipe": return Swipe(arg);
                    case "waitball": return WaitBall();
                    case "show": return Show();
                    case "quit": Application.Quit(); return "";
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { }
            return "bad command: " + commandLine.Trim() + "\n";
        }

        static void Frames(int n)
        {
            for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Step();
        }

        // The active object NAME (or a path A/B: B under an object named A) having a component T.
        static T Find<T>(string path) where T : Component
        {
            string[] parts = path.Split('/');
            foreach (GameObject g in EngineHost.AllObjects.Reverse())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy || g.GetComponent<T>() == null) continue;
                Transform t = g.transform.parent;
                int i = parts.Length - 2;
                for (; i >= 0 && t != null; t = t.parent) if (t.name == parts[i]) i--;
                if (i < 0) return g.GetComponent<T>();
            }
            return null;
        }

        static string Click(string name)
        {
            GUIItem item = Find<GUIItem>(name);
            Button button = item != null ? item.GetComponent<Button>() : Find<Button>(name);
            if (button != null && (!button.enabled || !button.interactable)) return "button " + name + " is not enabled\n";
            bool found = item != null || button != null;
            if (item != null) Safe(item.OnClick);
            else if (button != null) Safe(button.onClick.Invoke);
            else EngineHost.ClickLabel(name);
            Frames(1);
            return found || EngineHost.LabelDrawn(name) ? "" : "no active button " + name + "\n";
        }

        // As in Unity, an exception in a script's event handler is logged and play goes on.
        static void Safe(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        }

        static string Type(string arg)
        {
            string[] a = arg.Split(new[] { ' ' }, 2);
            InputField field = Find<InputField>(a[0]);
            if (field == null) return "no active input field " + a[0] + "\n";
            string text = a.Length > 1 ? a[1] : "";
            Safe(() => { if (field.text == text) field.onValueChanged.Invoke(text); else field.text = text; });
            Safe(() => field.onEndEdit.Invoke(text));
            Frames(1);
            return "";
        }

        // Mouse down at the screen's centre, four moves to (DX, DY) from it, then up.
        static string Swipe(string arg)
        {
            string[] a = arg.Split(' ');
            var d = new Vector3(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture), 0f);
            for (int i = 0; i <= 4; i++) { EngineHost.SetMouse(sCentre + d * (i / 4f), true); Frames(1); }
            EngineHost.SetMouse(sCentre + d, false);
            Frames(1);
            return "";
        }

        // Plays until the delivered ball is in the batsman's hit zone (precision above 0), at most 10 s. The hit zone
        // takes a ball's position in its Update, so a new ball is judged from the frame after it is first seen: until
        // then the zone still holds the last ball's position.
        static string WaitBall()
        {
            GameObject seen = null;
            for (int i = 0; i < 500 && !EngineHost.QuitRequested; i++)
            {
                BowlerHandler bowler = BowlerHandler.instance;
                GameObject ball = bowler != null ? bowler._GoGeneratedBall : null;
                if (ball != null && ball == seen && GameHandler.instance != null && ball.GetComponent<BallHandler>()._BallState == eBallState.None)
                {
                    BatsManHitArea area = GameHandler.instance.GetPlayerRef.GetComponent<BatsManHitArea>();
                    float p = area.OnHitBall();
                    if (area._Ball != null && p > 0f && p <= 1f) return "";
                }
                seen = ball;
                EngineHost.Step();
            }
            return "no ball came into the hit zone\n";
        }

        // Each active canvas by name, its active texts and input fields, and its active buttons.
        static string Show()
        {
            var o = new StringBuilder();
            foreach (GameObject g in EngineHost.AllObjects)
            {
                if (g.GetComponent<GUIItemsManager>() == null || !g.activeInHierarchy) continue;
                o.Append(g.name).Append('\n');
                var buttons = new StringBuilder();
                List(g.transform, o, buttons);
                if (buttons.Length > 0) o.Append("  buttons:").Append(buttons).Append('\n');
            }
            return o.ToString();
        }

        static void List(Transform t, StringBuilder o, StringBuilder buttons)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (!c.gameObject.activeSelf) continue;
                Text text = c.GetComponent<Text>();
                InputField field = c.GetComponent<InputField>();
                Button button = c.GetComponent<Button>();
                if (text != null) o.Append("  ").Append(c.name).Append(" = ").Append(text.text).Append('\n');
                if (field != null) o.Append("  ").Append(c.name).Append(" = [").Append(field.text).Append("]\n");
                if (c.GetComponent<GUIItem>() != null || button != null)
                    buttons.Append(' ').Append(c.name).Append(button != null && (!button.enabled || !button.interactable) ? "(off)" : "");
                List(c, o, buttons);
            }
        }
    }
}
