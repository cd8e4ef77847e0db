// Stand-in for the Unity player: loads the main scene (a placeholder UIRoot), starts the framework, runs frames, and is the screen and the finger on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BDFramework;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    static readonly string[] Layers = { "Bottom", "Center", "Top" };

    public static void Main()
    {
        Start();
        Console.WriteLine("ready: show | tap PATH | type PATH TEXT | scroll PATH N | compass DEGREES | shake | page URL | quit");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            if (line == "quit") break;
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>
    /// The player's start: main scene, framework start, frames until idle.
    /// </summary>
    public static void Start()
    {
        EngineLoop.Reset();
        var root = GameObject.CreatePlaceholder("UIRoot");
        foreach (var l in Layers) root.transform.Find(l);
        BDLauncher.Launch();
        RunUntilIdle();
    }

    /// <summary>
    /// One command line: show, tap PATH, type PATH TEXT.
    /// </summary>
    public static string Command(string line)
    {
        try
        {
            string result;
            if (line == "show") return Show();
            if (line.StartsWith("tap ")) result = Tap(line.Substring(4).Trim());
            // "page URL": the shown web page sends a uniwebview:// link it holds, e.g. "page uniwebview://Cancel" on the pay page.
            else if (line.StartsWith("page ")) result = UniWebView.SimulateMessage(line.Substring(5).Trim());
            else if (line.StartsWith("type "))
            {
                var rest = line.Substring(5).Trim();
                int sp = rest.IndexOf(' ');
                result = sp < 0 ? Type(rest, "") : Type(rest.Substring(0, sp), rest.Substring(sp + 1));
            }
            else if (line.StartsWith("compass ")) { Input.compass.magneticHeading = float.Parse(line.Substring(8), System.Globalization.CultureInfo.InvariantCulture); result = "heading " + Input.compass.magneticHeading; }
            else if (line.StartsWith("scroll "))
            {
                var a = line.Substring(7).Trim().Split(' ');
                result = Scroll(a[0], int.Parse(a[a.Length - 1]));
            }
            else if (line == "shake") { ShakePhone.ShakeAll(); result = "shaken"; }
            else return "unknown command: " + line;
            RunUntilIdle();
            return result;
        }
        catch (Exception e)
        {
            RunUntilIdle();
            return "error: " + e;
        }
    }

    /// <summary>
    /// Frames until no web request is pending, then these seconds more of frame time.
    /// </summary>
    public static void RunUntilIdle(float seconds = 1)
    {
        for (int i = 0; i < 10000 && EngineLoop.PendingRequests > 0; i++)
        {
            EngineLoop.Frame();
            if (EngineLoop.PendingRequests > 0) System.Threading.Thread.Sleep(2);
        }
        int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
        for (int i = 0; i < fps * seconds; i++) EngineLoop.Frame();
    }

    /// <summary>
    /// The visible windows: the top active window of the bottom layer and every active one above it.
    /// </summary>
    public static List<Transform> ActiveWindows()
    {
        var list = new List<Transform>();
        var root = GameObject.Find("UIRoot").transform;
        foreach (var l in Layers)
        {
            var layer = root.Find(l);
            Transform top = null;
            for (int i = 0; i < layer.childCount; i++)
            {
                var w = layer.GetChild(i);
                if (!w.gameObject.activeSelf) continue;
                if (l == "Bottom") top = w; else list.Add(w);
            }
            if (top != null) list.Insert(0, top);
        }
        return list;
    }

    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var w in ActiveWindows()) Print(w, w.parent.name + "/" + Name(w), sb);
        return sb.ToString();
    }

    static string Name(Transform t)
    {
        var p = t.parent;
        int same = 0;
        for (int i = 0; i < p.childCount; i++) if (p.GetChild(i).name == t.name) same++;
        return same > 1 ? t.name + "[" + t.GetSiblingIndex() + "]" : t.name;
    }

    static void Print(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(path);
        var text = Existing<Text>(t);
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
        var input = Existing<InputField>(t);
        if (input != null) sb.Append(" input=\"").Append(input.text).Append('"');
        var toggle = Existing<Toggle>(t);
        if (toggle != null) sb.Append(toggle.isOn ? " [x]" : " [ ]");
        if (toggle != null || Existing<Button>(t) != null) sb.Append(" (tap)");
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            var c = t.GetChild(i);
            Print(c, path + "/" + Name(c), sb);
        }
    }

    /// <summary>
    /// The node at PATH as show prints it; null when there is none.
    /// </summary>
    public static Transform Resolve(string path)
    {
        var parts = path.Split('/');
        var t = GameObject.Find("UIRoot").transform;
        for (int k = 0; k < parts.Length && t != null; k++)
        {
            string part = parts[k];
            int idx = -1;
            int b = part.LastIndexOf('[');
            if (b > 0 && part.EndsWith("]"))
            {
                idx = int.Parse(part.Substring(b + 1, part.Length - b - 2));
                part = part.Substring(0, b);
            }
            Transform next = null;
            if (idx >= 0 && idx < t.childCount && t.GetChild(idx).name == part) next = t.GetChild(idx);
            else if (idx < 0)
                for (int i = 0; i < t.childCount && next == null; i++)
                    if (t.GetChild(i).name == part) next = t.GetChild(i);
            t = next;
        }
        return t;
    }

    /// <summary>
    /// A component the node already has (GetComponent would add one inside a placeholder).
    /// </summary>
    public static T Existing<T>(Transform t) where T : Component
    {
        return t.GetComponents<T>().FirstOrDefault();
    }

    public static string Tap(string path)
    {
        var t = Resolve(path);
        if (t == null) return "no such node: " + path;
        if (!t.gameObject.activeInHierarchy) return "not active: " + path;
        var toggle = Existing<Toggle>(t);
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
            return "tapped " + path;
        }
        var button = Existing<Button>(t);
        if (button == null) return "not tappable: " + path;
        if (!button.interactable || !button.enabled) return "not interactable: " + path;
        button.onClick.Invoke();
        return "tapped " + path;
    }

    /// <summary>
    /// Drags the wheel or list at PATH by N items (negative: back) as a finger does, 0.3 s an item, and lets go.
    /// </summary>
    public static string Scroll(string path, int n)
    {
        var t = Resolve(path);
        var list = t == null ? null : Existing<SuperScrollView.LoopListView2>(t);
        if (list == null) return "not a list: " + path;
        foreach (var step in list.Drag(n)) RunUntilIdle(0.15f);
        return "scrolled " + path;
    }

    public static string Type(string path, string text)
    {
        var t = Resolve(path);
        if (t == null) return "no such node: " + path;
        var input = Existing<InputField>(t);
        if (input != null) { input.text = text; input.onEndEdit.Invoke(text); return "typed " + path; }
        var dropdown = Existing<Dropdown>(t);
        if (dropdown != null) { dropdown.value = int.Parse(text); return "typed " + path; }
        // A placeholder input field that the code reads only through its Text child: the typed text shows there.
        Text label = null;
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).name == "Text") label = Existing<Text>(t.GetChild(i)) ?? label;
        if (label == null) return "not an input field: " + path;
        label.text = text;
        return "typed " + path;
    }
}
