// Unity stand-in: the player -- the host loop that runs frames, reads typed commands and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        static TextWriter output;

        // Where Debug.Log lines, sound lines and show go.
        public static TextWriter Out { get { return output ?? Console.Out; } set { output = value; } }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        // Builds at once outside a frame; inside one, at its end.
        public static void LoadScene(string name)
        {
            if (!Engine.scenes.ContainsKey(name)) throw new ArgumentException("no scene '" + name + "'");
            if (Engine.inFrame) Engine.pendingScene = name;
            else Engine.LoadNow(name);
        }

        public static void Reset() { Engine.Reset(); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        // Runs frames (at least one) until that much simulated time has passed or the game quits.
        public static void Wait(float seconds)
        {
            double end = Engine.time + seconds - 1e-6;
            do Engine.Frame(); while (Engine.time < end && !Engine.quit);
        }

        // Marks root and its hierarchy as a prefab asset: outside the scene, never found, no lifecycle.
        public static GameObject Prefab(GameObject root)
        {
            bool was = root.Live;
            Transform p = root.transform.parentT;
            if (!(p is null)) p.children.Remove(root.transform);
            root.transform.parentT = null;
            root.prefab = true;
            Engine.LiveChanged(root, was);
            return root;
        }

        // ---- finding objects by path: scene-root names joined by '/', "name#2" = the second active sibling so named

        static List<Transform> Roots()
        {
            return Engine.objects.Where(g => !g.destroyed && !g.prefab && g.transform.parentT is null).Select(g => g.transform).ToList();
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            List<Transform> level = Roots();
            Transform found = null;
            foreach (string seg in path.Split('/'))
            {
                string name = seg;
                int k = 1, h = seg.LastIndexOf('#');
                if (h > 0 && int.TryParse(seg.Substring(h + 1), out int n) && n >= 1) { name = seg.Substring(0, h); k = n; }
                List<Transform> active = level.FindAll(t => t.name == name && t.gameObject.activeSelf);
                found = active.Count >= k ? active[k - 1] : k == 1 ? level.Find(t => t.name == name) : null;
                if (found is null) return null;
                level = found.children;
            }
            return found.gameObject;
        }

        public static T Get<T>(string path)
        {
            GameObject g = Find(path);
            return g is null ? default(T) : g.GetComponent<T>();
        }

        // The text the object shows: the public string property `text` of its components.
        public static string Text(string path)
        {
            GameObject g = Find(path);
            return g is null ? null : TextOf(g);
        }

        static string TextOf(GameObject g)
        {
            foreach (Component c in g.comps)
            {
                PropertyInfo p = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == "text" && x.PropertyType == typeof(string) && x.CanRead && x.GetIndexParameters().Length == 0);
                if (p != null) return (string)p.GetValue(c);
            }
            return null;
        }

        static GameObject Require(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("missing path");
            GameObject g = Find(path);
            if (g is null) throw new ArgumentException("no object at '" + path + "'");
            return g;
        }

        // ---- input

        static bool Clickable(GameObject g, string path)
        {
            bool ok = g.Live;
            for (Transform t = g.transform; ok && !(t is null); t = t.parentT)
                foreach (CanvasGroup cg in t.gameObject.GetComponents<CanvasGroup>())
                    if (cg.enabled && !cg.blocksRaycasts) ok = false;
            if (!ok) Out.WriteLine(path + ": not clickable (hidden or blocked)");
            return ok;
        }

        // To every enabled handler on the object, in the order added; with none there, to the nearest parent that has one.
        static void Send<T>(GameObject g, Action<T> call)
        {
            for (Transform t = g.transform; !(t is null); t = t.parentT)
            {
                List<Component> hs = t.gameObject.comps.FindAll(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled));
                if (hs.Count == 0) continue;
                foreach (Component h in hs)
                {
                    try { call((T)(object)h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return;
            }
        }

        static PointerEventData Pointer() { return new PointerEventData { pointerId = -1 }; }

        /// <summary>
        /// Unlike Unity's EventSystem, no raycast or screen position picks the target. The object
        /// named by the path gets down, up and click at once. Only an inactive object, or an
        /// enabled CanvasGroup with blocksRaycasts off on it or on a parent, stops it.
        /// </summary>
        public static void Click(string path)
        {
            GameObject g = Require(path);
            if (Clickable(g, path))
            {
                PointerEventData d = Pointer();
                Send<IPointerDownHandler>(g, h => h.OnPointerDown(d));
                Send<IPointerUpHandler>(g, h => h.OnPointerUp(d));
                Send<IPointerClickHandler>(g, h => h.OnPointerClick(d));
            }
            Step();
        }

        /// <summary>
        /// The release sends no click here, unlike Unity, where letting go over the pressed object
        /// also raises OnPointerClick.
        /// </summary>
        public static void Hold(string path, float seconds)
        {
            GameObject g = Require(path);
            if (Clickable(g, path))
            {
                PointerEventData d = Pointer();
                Send<IPointerDownHandler>(g, h => h.OnPointerDown(d));
                Wait(seconds);
                if (g) Send<IPointerUpHandler>(g, h => h.OnPointerUp(d));
            }
            Step();
        }

        public static void Slide(string path, float value)
        {
            Slider s = Require(path).GetComponent<Slider>();
            if (s is null) throw new ArgumentException("no slider at '" + path + "'");
            if (s.isActiveAndEnabled && s.IsInteractable())
            {
                try { s.value = value; }
                catch (Exception e) { Debug.LogException(e); }
            }
            else Out.WriteLine(path + ": slider not interactable");
            Step();
        }

        // Presses the immediate-mode GUI button with that label during the next frame's OnGUI.
        public static void Gui(string label)
        {
            GUI.pressed = GUI.Norm(label);
            Step();
            if (!GUI.pressUsed) throw new ArgumentException("no GUI button '" + label + "'");
        }

        // ---- output

        public static string Show(string path = null)
        {
            var sb = new StringBuilder();
            if (path == null)
            {
                ShowLevel(Roots(), "", sb);
                foreach (string b in GUI.buttons) sb.AppendLine("GUI button \"" + b + "\"");
                foreach (string l in GUI.labels) sb.AppendLine("GUI label \"" + l + "\"");
            }
            else
            {
                GameObject g = Require(path);
                bool hidden = !g.Live;
                for (Transform t = g.transform.parentT; !(t is null); t = t.parentT) hidden |= Hidden(t.gameObject);
                if (hidden) sb.AppendLine(path + " (hidden)");
                else ShowTree(g.transform, path, sb);
            }
            return sb.ToString();
        }

        static bool Hidden(GameObject g) { return g.GetComponents<CanvasGroup>().Any(cg => cg.enabled && cg.alpha <= 0.001f); }

        static void ShowLevel(List<Transform> level, string prefix, StringBuilder sb)
        {
            var seen = new Dictionary<string, int>();
            foreach (Transform t in level)
            {
                if (!t.gameObject.activeSelf) continue;
                seen[t.name] = seen.TryGetValue(t.name, out int k) ? k + 1 : 1;
                ShowTree(t, prefix + t.name + (seen[t.name] > 1 ? "#" + seen[t.name] : ""), sb);
            }
        }

        static void ShowTree(Transform t, string path, StringBuilder sb)
        {
            GameObject g = t.gameObject;
            if (Hidden(g)) return;
            string line = Describe(g);
            if (line.Length > 0) sb.AppendLine(path + line);
            ShowLevel(t.children, path + "/", sb);
        }

        static string Describe(GameObject g)
        {
            string s = "", text = TextOf(g);
            if (!string.IsNullOrEmpty(text)) s += " \"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";
            Toggle tg = g.GetComponent<Toggle>();
            if (tg) s += tg.isOn ? " [x]" : " [ ]";
            Slider sl = g.GetComponent<Slider>();
            if (sl) s += " = " + Num(sl.value, "0.###");
            Vector3 p = g.transform.localPosition, k = g.transform.localScale;
            if (p.x != 0 || p.y != 0) s += " at (" + Num(p.x, "0.#") + ", " + Num(p.y, "0.#") + ")";
            if (k.x != 1 || k.y != 1) s += " scale " + (k.x == k.y ? Num(k.x, "0.###") : "(" + Num(k.x, "0.###") + ", " + Num(k.y, "0.###") + ")");
            Selectable sel = g.GetComponent<Selectable>();
            if (g.GetComponent<Button>()) s += " (button)";
            if (sel && !sel.IsInteractable()) s += " (disabled)";
            else if (!sel && g.comps.Any(c => c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerClickHandler)) s += " (tap)";
            return s;
        }

        static string Num(float v, string format) { return v.ToString(format, CultureInfo.InvariantCulture); }

        // ---- the command loop

        public static void Run(TextReader input, TextWriter output)
        {
            TextWriter saved = Player.output;
            Out = output;
            try
            {
                Step();
                string line;
                while (!Engine.quit && (line = input.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0) continue;
                    int sp = line.IndexOf(' ');
                    string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                    try { Command(cmd, arg, output); }
                    catch (ArgumentException e) { output.WriteLine("error: " + e.Message); }
                }
            }
            finally { Player.output = saved; }
        }

        static void Command(string cmd, string arg, TextWriter w)
        {
            int sp = arg.LastIndexOf(' ');
            string path = sp < 0 ? "" : arg.Substring(0, sp).Trim(), num = arg.Substring(sp + 1);
            switch (cmd)
            {
                case "click": Click(arg); break;
                case "hold": Hold(path, Number(num)); break;
                case "slide": Slide(path, Number(num)); break;
                case "gui": if (arg.Length == 0) throw new ArgumentException("missing label"); Gui(arg); break;
                case "wait": Wait(Number(arg)); break;
                case "show": w.Write(Show(arg.Length == 0 ? null : arg)); Step(); break;
                case "quit": Engine.quit = true; break;
                default: throw new ArgumentException("unknown command '" + cmd + "' (click, hold, slide, gui, wait, show, quit)");
            }
        }

        static float Number(string s)
        {
            if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) throw new ArgumentException("not a number: '" + s + "'");
            return v;
        }
    }
}
