// Stand-in for the device's screen, touch panel and keys: typed commands that show the screen as text, click, type and move.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class Commands
    {
        readonly TextWriter output;
        // Game seconds to run before the next command.
        public float Wait;
        public bool Quit;
        // Play's pace: game seconds per real second (the servers' replies take real time).
        public float Speed = 10;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        // Runs the lines, their waits at Speed times real time (for tests).
        public void Play(params string[] lines)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            double game = 0;
            foreach (string line in lines)
            {
                Run(line);
                while (Wait > 0 && !Quit)
                {
                    Host.Frame();
                    Wait -= Host.FrameTime;
                    game += Host.FrameTime;
                    double ahead = game / Speed - clock.Elapsed.TotalSeconds;
                    if (ahead > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
                }
            }
        }

        public void Run(string line)
        {
            line = line.TrimStart().TrimEnd('\r', '\n');
            if (line.Trim().Length == 0 || line.StartsWith("#")) return;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line.Trim() : line.Substring(0, sp);
            string raw = sp < 0 ? string.Empty : line.Substring(sp + 1);
            string rest = raw.Trim();
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (cmd)
                {
                    case "show": Show(false); break;
                    case "map": Show(true); break;
                    case "click": Click(rest); break;
                    case "type": Type(args, raw.TrimStart()); break;
                    case "wait": Wait += Num(args[0]); break;
                    case "axis":
                        ETCInput.SetAxis("Horizontal", Num(args[0]));
                        ETCInput.SetAxis("Vertical", Num(args[1]));
                        break;
                    case "mouse":
                        Input.SetMousePosition(new Vector3(Num(args[0]), Num(args[1]), 0));
                        if (args.Length > 2) Input.SetMouse(0, args[2] == "down");
                        break;
                    case "touch":
                        if (args.Length == 0) Input.SetTouches();
                        else Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(Num(args[0]), Num(args[1])), phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), args[2], true) });
                        break;
                    case "key": Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true)); break;
                    case "quit": Quit = true; break;
                    default: output.WriteLine("error: unknown command " + cmd); break;
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + line + ": " + e.GetType().Name + ": " + e.Message);
            }
        }

        static float Num(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        void Click(string path)
        {
            GameObject g = Lookup(path);
            if (g == null) { output.WriteLine("error: no object " + path); return; }
            Hidden(g, path);
            Button b = Get<Button>(g);
            ETCButton e = Get<ETCButton>(g);
            // Calls the handler directly, not through Unity's event system, so a button inactive
            // in the hierarchy or covered by another panel still fires here, where Unity would not
            // click it.
            if (b != null && b.interactable) b.onClick.Invoke();
            else if (e != null && e.visible) e.onDown.Invoke();
            else output.WriteLine("error: nothing to click at " + path + (b != null || e != null ? " (off or hidden)" : ""));
        }

        // type PATH TEXT: PATH is the longest leading part of the line that names an input field.
        // The text is the rest of the line after the path and one space, kept as typed.
        void Type(string[] args, string raw)
        {
            for (int k = args.Length; k > 0; k--)
            {
                string path = string.Join(" ", args, 0, k);
                GameObject g = Lookup(path);
                InputField f = g == null ? null : Get<InputField>(g);
                if (f == null) continue;
                Hidden(g, path);
                f.text = raw.Length > path.Length ? raw.Substring(path.Length + 1) : string.Empty;
                return;
            }
            output.WriteLine("error: no input field in " + string.Join(" ", args));
        }

        void Hidden(GameObject g, string path)
        {
            if (!g.activeInHierarchy) output.WriteLine("note: " + path + " is not on the screen");
        }

        // The object at PATH ("A/B/C"; "Name#2" is the second child of that name), or null; creates nothing.
        public static GameObject Lookup(string path)
        {
            GameObject found = null;
            IEnumerable<GameObject> level = EngineHost.Roots;
            foreach (string part in path.Trim('/').Split('/'))
            {
                string name = part;
                int n = 1, h = part.LastIndexOf('#');
                if (h > 0 && int.TryParse(part.Substring(h + 1), out n)) name = part.Substring(0, h);
                else n = 1;
                found = null;
                foreach (GameObject g in level)
                    if (g.name == name && --n == 0) { found = g; break; }
                if (found == null) return null;
                level = Children(found);
            }
            return found;
        }

        static IEnumerable<GameObject> Children(GameObject g)
        {
            Transform t = g.transform;
            for (int i = 0; i < t.childCount; i++) yield return t.GetChild(i).gameObject;
        }

        // The screen: each active object that shows a text or can be clicked, with its path;
        // with map, the match's dwarves, gold halls and dropped gold at their map points (x, z).
        public string Screen(bool map = false)
        {
            var sb = new StringBuilder();
            Walk(EngineHost.Roots, string.Empty, false, map, sb);
            return sb.ToString();
        }

        void Show(bool map)
        {
            output.Write(Screen(map));
            output.WriteLine("--");
        }

        static void Walk(IEnumerable<GameObject> level, string parent, bool inField, bool map, StringBuilder sb)
        {
            var seen = new Dictionary<string, int>();
            foreach (GameObject g in new List<GameObject>(level))
            {
                seen.TryGetValue(g.name, out int n);
                seen[g.name] = ++n;
                if (!g.activeSelf) continue;
                string path = parent + g.name + (n > 1 ? "#" + n : string.Empty);
                var marks = new List<string>();
                if (map)
                {
                    PlayerController pc = Get<PlayerController>(g);
                    if (pc != null || Get<GoldHallController>(g) != null || Get<GoldDropController>(g) != null)
                    {
                        Vector3 p = g.transform.position;
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0} ({1:0.0}, {2:0.0}){3}\n", path, p.x, p.z,
                            pc == null ? "" : " " + pc.PlayerName + " gold " + pc.GoldCount + (pc.isDead ? " dead" : ""));
                    }
                    Walk(Children(g), path + "/", false, map, sb);
                    continue;
                }
                InputField f = Get<InputField>(g);
                Text t = Get<Text>(g);
                TextMesh m = Get<TextMesh>(g);
                Button b = Get<Button>(g);
                ETCButton e = Get<ETCButton>(g);
                if (b != null) marks.Add(b.interactable ? "[button]" : "[button off]");
                if (e != null) marks.Add(e.visible ? "[etc-button]" : "[etc-button hidden]");
                if (f != null) marks.Add("[input] \"" + Clean(f.text) + "\"");
                else if (t != null && t.enabled && !inField && !string.IsNullOrEmpty(t.text)) marks.Add("\"" + Clean(t.text) + "\"");
                if (m != null && !string.IsNullOrEmpty(m.text)) marks.Add("\"" + Clean(m.text) + "\"");
                if (marks.Count > 0) sb.Append(path).Append(' ').AppendLine(string.Join(" ", marks));
                Walk(Children(g), path + "/", f != null, map, sb);
            }
        }

        static string Clean(string s)
        {
            return Regex.Replace(s ?? string.Empty, "<[^>]*>", string.Empty).Replace("\n", " / ");
        }

        static T Get<T>(GameObject g) where T : Component
        {
            foreach (T c in g.GetComponentsInChildren<T>())
                if (c.gameObject == g) return c;
            return null;
        }
    }
}
