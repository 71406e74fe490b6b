// The start: does the Unity player's part. Loads the first scene (Splash, or the one named), runs
// frames of 1/60 s and reads commands, one a line, from standard input (typed or piped).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Splash");
        // Commands are echoed only when input is piped, so a transcript shows each command above
        // its output; typed commands are already on screen.
        bool echo = Console.IsInputRedirected;
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (echo && line.Trim() != string.Empty) Console.WriteLine("> " + line);
            Console.Write(Execute(line));
        }
        // If input ends before a quit, OnApplicationQuit is still sent to every object, so the
        // handlers that clear the singleton instances run as they would on a real quit.
        if (!Engine.QuitRequested) Engine.SendToAll("OnApplicationQuit");
        return 0;
    }

    /// <summary>A fresh engine with the scene table, at the given scene.</summary>
    public static void Start(string scene)
    {
        // Each start begins from an empty engine, so objects and singletons from an earlier run do
        // not carry over.
        Engine.Reset();
        Scenes.Register();
        // An unknown scene name throws, and the message lists the valid names.
        if (!Scenes.Names.Contains(scene)) throw new ArgumentException("No scene " + scene + "; scenes: " + string.Join(", ", Scenes.Names));
        Engine.LoadLevelNow(scene);
        // One frame runs before the first command is read, so the scene's scripts have already run
        // once.
        Engine.Step();
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string Execute(string line)
    {
        // The line splits into at most two parts, so the argument keeps its inner spaces: "type 2
        // hello world" gives "type" and "2 hello world".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0].ToLowerInvariant())
        {
            // Invariant culture makes "0.5" parse the same under any system locale.
            case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return string.Empty;
            case "show": return Show();
            case "tap": return Tap(arg);
            case "type":
                // The first word is the GUI text field's index; the rest, which may be empty, is
                // the text.
                string[] t = arg.Split(new[] { ' ' }, 2);
                GUI.Type(int.Parse(t[0]), t.Length > 1 ? t[1] : string.Empty);
                Engine.Step();
                return string.Empty;
            // The key name is parsed case-insensitively, so "escape" gives KeyCode.Escape.
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); return string.Empty;
            case "touch":
                string[] n = arg.Split(' ');
                int fingers = int.Parse(n[0]);
                // Finger i is placed 40 pixels right of the screen centre times i; "touch 2 1"
                // holds (w/2, h/2) and (w/2+40, h/2) for 1 s, or for 0.1 s when no time is given.
                Input.SetTouches(Enumerable.Range(0, fingers).Select(i => new Vector2(Screen.width / 2 + 40 * i, Screen.height / 2)).ToArray());
                Engine.Run(n.Length > 1 ? float.Parse(n[1], System.Globalization.CultureInfo.InvariantCulture) : 0.1f);
                // Clearing the touches and stepping one more frame lets QuadUI see the touches
                // end.
                Input.SetTouches();
                Engine.Step();
                return string.Empty;
            case "tilt":
                // Y and Z default to 0 when they are left out, so "tilt 0.3" gives (0.3, 0, 0).
                float[] v = arg.Split(' ').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                Input.acceleration = new Vector3(v[0], v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : 0);
                Engine.Step();
                return string.Empty;
            case "hit": return Hit(arg);
            case "prefs": return string.Concat(PlayerPrefs.All().Select(p => p.Key + " = " + p.Value + "\n"));
            case "quit": Application.Quit(); return string.Empty;
            // Any unknown command prints this help.
            default: return "Commands: wait S, show, tap LABEL|NAME, type N TEXT, key KEY, touch N S, tilt X [Y Z], hit TAG, prefs, quit\n";
        }
    }

    /// <summary>Presses the tk2d button with that label or object name (the Nth of them, in the
    /// order show prints them, for "X #N"), or clicks that GUI button.</summary>
    static string Tap(string what)
    {
        int nth = 0;
        // A trailing " #N" with N of 1 or more picks the Nth match: "Play #2" searches for "Play"
        // with nth 2.
        System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(what, @"^(.+) #([1-9]\d*)$");
        if (m.Success) { what = m.Groups[1].Value; nth = int.Parse(m.Groups[2].Value); }
        // Only active root hierarchies are searched; a button matches by label, object name, icon
        // name or "parent/name".
        List<tk2dButton> found = Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy)
            .SelectMany(g => g.GetComponentsInChildren<tk2dButton>())
            .Where(b => Label(b.gameObject) == what || b.name == what || Icon(b.gameObject) == what
                || b.transform.parent != null && b.transform.parent.name + "/" + b.name == what)
            .ToList();
        // Math.Max lets "X #1" through with no tk2d match, so it can still reach a GUI button; "X
        // #2" with no match fails here.
        if (nth > Math.Max(found.Count, 1)) return "No button '" + what + "' #" + nth + "\n";
        if (found.Count == 0)
        {
            // The GUI fallback clicks only a button that GUI.Shown lists as "[Button] " plus the
            // name.
            if (!GUI.Shown.Any(s => s == "[Button] " + what)) return "No button '" + what + "'\n";
            GUI.Click(what);
            Engine.Step();
            return string.Empty;
        }
        // Without #N, the first button whose collider is absent or enabled wins; if none
        // qualifies, the first match is pressed.
        tk2dButton button = nth > 0 ? found[nth - 1] : found.FirstOrDefault(b => !b.collider || b.collider.enabled) ?? found[0];
        string result = button.Press() ? string.Empty : "Button '" + what + "' can't be pressed now\n";
        Engine.Step();
        return result;
    }

    /// <summary>The jet flies into the first object with that tag (physics' part: OnTriggerEnter).</summary>
    static string Hit(string tag)
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (!player) return "No jet in this scene\n";
        GameObject other = GameObject.FindGameObjectWithTag(tag);
        if (!other) return "Nothing tagged " + tag + " here\n";
        // The player object receives OnTriggerEnter with the tagged object's collider;
        // DontRequireReceiver means nothing is raised if no script handles it.
        player.SendMessage("OnTriggerEnter", other.collider, SendMessageOptions.DontRequireReceiver);
        Engine.Step();
        return string.Empty;
    }

    /// <summary>The icon a button shows (ActivateIcon), e.g. Icon_Back.</summary>
    static string Icon(GameObject go)
    {
        // GetComponentsInChildren includes the button's own transform, and "(Clone)" is stripped
        // so an instantiated icon reads as its IconType name.
        Transform icon = go.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.StartsWith("Icon_"));
        return icon ? icon.name.Replace("(Clone)", string.Empty) : null;
    }

    /// <summary>
    /// A Quad UI button's text comes from its QuadBase text mesh; otherwise the object's own tk2d
    /// text is used, and null if there is none.
    /// </summary>
    static string Label(GameObject go)
    {
        QuadBase q = go.GetComponent<QuadBase>();
        if (q && q.textMesh) return q.textMesh.text;
        tk2dTextMesh t = go.GetComponent<tk2dTextMesh>();
        return t ? t.text : null;
    }

    /// <summary>The scene: active objects with text or a button, the current menu, GUI items.</summary>
    static string Show()
    {
        StringWriter w = new StringWriter();
        w.Write("Scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
        // The current menu is printed only in the Menu and Game scenes, and only when that scene's
        // menu system exists.
        if (Application.loadedLevelName == "Menu" && MenuSystem.instance) w.Write(", menu " + MenuSystem.instance.currentMenu);
        if (Application.loadedLevelName == "Game" && InGameMenuSystem.instance) w.Write(", menu " + InGameMenuSystem.instance.currentMenu);
        w.WriteLine();
        foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy))
            Show(w, root.transform, 0);
        foreach (string s in GUI.Shown) w.WriteLine("  " + s);
        return w.ToString();
    }

    /// <summary>
    /// Prints one line per notable object and recurses into its children; a "~" prefix hides an
    /// object together with its whole subtree.
    /// </summary>
    static void Show(StringWriter w, Transform t, int depth)
    {
        GameObject go = t.gameObject;
        // An object hidden this way still takes its children with it, because the recursion below
        // is never reached.
        if (!go.activeInHierarchy || go.name.StartsWith("~")) return;
        tk2dButton button = go.GetComponent<tk2dButton>();
        tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
        // An object with no renderer counts as shown.
        bool shown = !go.renderer || go.renderer.enabled;
        string line = null;
        if (button)
        {
            string label = Label(go);
            // A button is marked "(off)" when its renderer is disabled or its collider is
            // disabled.
            bool usable = shown && (!go.collider || go.collider.enabled);
            line = "[button] " + go.name + (string.IsNullOrEmpty(label) ? string.Empty : " \"" + label + "\"")
                + (Icon(go) == null ? string.Empty : " " + Icon(go)) + (usable ? string.Empty : " (off)");
        }
        else if (text && go.transform.parent && go.transform.parent.GetComponent<QuadBase>() && go.name == "Label") line = null;
        else if (text && !shown) line = null;
        else if (text) line = go.name + ": \"" + text.text.Replace("\n", " / ") + "\""
            + (text.color.a < 1f ? string.Format(" (alpha {0:0.##})", text.color.a) : string.Empty);
        else if (go.name.EndsWith("Bar")) line = go.name + string.Format(" {0:0.##}", go.transform.localScale.x);
        else if (go.audio) line = go.name + string.Format(" volume {0:0.##}", go.audio.volume);
        else if (go.rigidbody) line = go.name + string.Format(" speed {0:0.#}, pitch {1:0}", go.rigidbody.velocity.magnitude, go.transform.eulerAngles.x);
        else if (depth > 0 && go.GetComponents<MonoBehaviour>().Any(m => m.GetType().Assembly == typeof(MenuSystem).Assembly && !(m is QuadBase))) line = go.name;
        else if (depth == 0 && (go.renderer || go.GetComponentsInChildren<tk2dTextMesh>().Length > 0)) line = go.name;
        // The checks above are tried in order, and only the first that fits sets the line: a
        // QuadBase button's "Label" child is skipped because its text is already in the button's
        // line, and a "...Bar" object shows its x scale as a fill amount.
        if (line != null)
        {
            Vector3 p = go.transform.position;
            // Positions use invariant culture so the decimal point does not depend on locale.
            w.WriteLine(new string(' ', 2 * depth) + line + string.Format(System.Globalization.CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        }
        // Children are indented only under a printed line, so an unprinted parent adds no
        // indentation.
        foreach (Transform c in t) Show(w, c, line != null ? depth + 1 : depth);
    }
}
