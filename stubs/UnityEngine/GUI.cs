// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout): nothing is drawn. Each frame's OnGUI
// pass records what it shows; a button returns true once when the start program clicks its label,
// and a text field returns what was typed into it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>What the last OnGUI pass showed, in order: "[Window] title", "[Button] label",
        /// "[Label] text", "[Field n] text".</summary>
        public static List<string> Shown { get; private set; } = new List<string>();
        static List<string> shown = new List<string>();
        static string click;
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static int fieldIndex;

        public static GUISkin skin;
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true;
        public static int depth;

        /// <summary>Clicks the button with this label in the next OnGUI pass.</summary>
        public static void Click(string label) { click = label; }
        /// <summary>Types text into text field n (counted in order of the pass) in the next pass.</summary>
        public static void Type(int n, string text) { typed[n] = text; }

        internal static void Reset() { Shown = new List<string>(); shown = new List<string>(); click = null; typed.Clear(); }
        internal static void BeginFrame() { shown = new List<string>(); fieldIndex = 0; }
        internal static void EndFrame() { Shown = shown; click = null; typed.Clear(); }

        internal static bool Press(string label)
        {
            shown.Add("[Button] " + label);
            if (click != null && click == label) { click = null; return true; }
            return false;
        }
        internal static void Show(string kind, string text) { shown.Add("[" + kind + "] " + text); }
        internal static string Field(string text)
        {
            int n = fieldIndex++;
            string t;
            if (typed.TryGetValue(n, out t)) { typed.Remove(n); text = t; }
            shown.Add("[Field " + n + "] " + text);
            return text;
        }
        internal static string Text(GUIContent c) { return c.text ?? "(image)"; }

        public static bool Button(Rect position, string text) { return Press(text); }
        public static bool Button(Rect position, GUIContent content) { return Press(Text(content)); }
        public static void Label(Rect position, string text) { Show("Label", text); }
        public static void Label(Rect position, Texture image) { Show("Label", "(image)"); }
        public static void Box(Rect position, string text) { Show("Box", text); }
        public static string TextField(Rect position, string text) { return Field(text); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Show("Window", text);
            func(id);
            return clientRect;
        }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it lets the user drag the window by the
        /// whole window or by the given area.
        /// </summary>
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption option = new GUILayoutOption();

        /// <summary>
        /// Every option call returns the same shared option and drops its argument, unlike Unity,
        /// where each call builds an option that carries the given size or flag.
        /// </summary>
        public static GUILayoutOption Width(float w) { return option; }
        public static GUILayoutOption Height(float h) { return option; }
        public static GUILayoutOption MinWidth(float w) { return option; }
        public static GUILayoutOption MinHeight(float h) { return option; }
        public static GUILayoutOption ExpandWidth(bool e) { return option; }
        public static GUILayoutOption ExpandHeight(bool e) { return option; }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Press(GUI.Text(content)); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Show("Label", text); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Show("Label", image ? "(image " + image.name + ")" : "(no image)"); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Show("Box", text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
        public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            return GUI.Window(id, screenRect, func, text);
        }

        /// <summary>
        /// Areas and layout groups do nothing here and compute no positions, unlike Unity's
        /// GUILayout, which arranges the controls inside them.
        /// </summary>
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// Returns the position it was given, unlike Unity, where the result reflects the user's
        /// scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
    }
}
