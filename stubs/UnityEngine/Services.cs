// Stand-in for the Unity engine's services: Application, Resources, PlayerPrefs (kept in a file),
// Debug, Screen and Input (state set by the start program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player, BlackBerryPlayer }

    public static class Application
    {
        /// <summary>The game is an Android build, so its Android paths run.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>
        /// isEditor is fixed at false and isPlaying at true here, where Unity reports whether the
        /// game runs in the editor and whether it is playing.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// This is the folder of the preferences file, not Unity's per-platform data folder.
        /// </summary>
        public static string persistentDataPath { get { return Path.GetDirectoryName(PlayerPrefs.FilePath); } }
        /// <summary>Every URL opened, in order (the start program prints them).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void LoadLevel(int index) { Engine.RequestLevel(Engine.Scenes[index].Key); }
        /// <summary>
        /// This only records and prints the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("OpenURL: " + url); }
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            // Unity ends the player here, but this stub only hands OnApplicationQuit to Engine and
            // sets QuitRequested, and nothing exits during the call.
            Engine.SendToAll("OnApplicationQuit");
            Engine.QuitRequested = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadAsset(path); }
        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        /// <summary>
        /// The body is empty, where Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    /// <summary>Kept in a JSON file: the path from PLAYERPREFS_PATH, else under the user's home.
    /// Every change is written at once, so a profile survives a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string path;

        public static string FilePath
        {
            get
            {
                if (path == null)
                {
                    path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jetstunt3d", "playerprefs.json");
                }
                return path;
            }
            set { path = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        /// <summary>Drops what is held in memory, so the next read comes from the file.</summary>
        public static void Reload() { values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        /// <summary>Every key with its value as text (for the start program's `prefs`).</summary>
        public static IEnumerable<KeyValuePair<string, string>> All()
        {
            return Values.OrderBy(p => p.Key).Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString()));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context is ignored here, where Unity uses it to point out the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Engine.Report(e); }
        /// <summary>
        /// DrawLine, DrawRay and Break do nothing here, where Unity draws in the Scene view and
        /// pauses the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
        /// <summary>The player runs as a release build.</summary>
        public static bool isDebugBuild { get { return false; } }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable values, where Unity's width and height come from the real
        /// display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        /// <summary>
        /// This is a bool here, where Unity's sleepTimeout is an int.
        /// </summary>
        public static bool sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public enum KeyCode
    {
        /// <summary>
        /// Only some of Unity's key codes are listed, each with the number Unity gives it.
        /// </summary>
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    /// <summary>Input state: the start program presses keys, holds fingers, tilts the device and
    /// moves the pointer; each frame turns that into Unity's per-frame state.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyCode> pressed = new List<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static List<Vector2> fingers = new List<Vector2>();
        static List<Vector2> lastFingers = new List<Vector2>();
        static Touch[] current = new Touch[0];
        static bool mouseHeld, mouseWasHeld, mouseHeldNow;

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool multiTouchEnabled = true;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported, where Unity also tracks buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeldNow; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeldNow && !mouseWasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeldNow && mouseWasHeld; }
        /// <summary>
        /// This returns the set value as it is, where Unity derives axes from its input settings
        /// and smooths them.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

        /// <summary>A key pressed for one frame (down in the next frame, up in the one after).</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }
        /// <summary>Fingers held at these screen positions from the next frame on (none: released).</summary>
        public static void SetTouches(params Vector2[] positions) { fingers = positions.ToList(); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetMouseButton(bool isDown) { mouseHeld = isDown; }

        internal static void BeginFrame()
        {
            up.Clear(); up.UnionWith(held);
            held.Clear(); down.Clear();
            held.UnionWith(pressed); down.UnionWith(pressed); up.ExceptWith(held);
            pressed.Clear();
            mouseWasHeld = mouseHeldNow; mouseHeldNow = mouseHeld;
            List<Touch> list = new List<Touch>();
            for (int i = 0; i < Math.Max(fingers.Count, lastFingers.Count); i++)
            {
                if (i >= fingers.Count)
                    list.Add(new Touch { fingerId = i, position = lastFingers[i], phase = TouchPhase.Ended, tapCount = 1, deltaTime = Time.deltaTime });
                else
                {
                    bool began = i >= lastFingers.Count;
                    Vector2 delta = began ? Vector2.zero : fingers[i] - lastFingers[i];
                    TouchPhase phase = began ? TouchPhase.Began : delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                    list.Add(new Touch { fingerId = i, position = fingers[i], deltaPosition = delta, phase = phase, tapCount = 1, deltaTime = Time.deltaTime });
                }
            }
            current = list.ToArray();
            lastFingers = fingers.ToList();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); axes.Clear();
            fingers.Clear(); lastFingers.Clear(); current = new Touch[0];
            mouseHeld = mouseWasHeld = mouseHeldNow = false;
            acceleration = Vector3.zero; mousePosition = Vector3.zero;
        }
    }
}
