// Stand-in for the Unity engine: core services (Time, Random, Debug, PlayerPrefs, Application, Screen, Input, Resources, attributes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD;
        public static float unscaledTime => (float)unscaledTimeD;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float unscaled)
        {
            frameCount++;
            unscaledDeltaTime = unscaled;
            deltaTime = unscaled * timeScale;
            unscaledTimeD += unscaled;
            timeD += deltaTime;
        }

        internal static void Reset()
        {
            timeD = unscaledTimeD = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Max excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a file (one key=type:value a line) so that settings and progress outlive a restart.</summary>
    public static class PlayerPrefs
    {
        private static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "cube-runner", "playerprefs.txt");
        private static Dictionary<string, string> prefs;

        /// <summary>Host-facing: where the prefs are kept; setting it drops the loaded values.</summary>
        public static string FilePath { get { return filePath; } set { filePath = value; prefs = null; } }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(filePath))
                    foreach (var line in File.ReadAllLines(filePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) prefs[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                    }
                return prefs;
            }
        }

        /// <summary>
        /// Every Set writes the whole file at once, whereas Unity keeps changes in memory and
        /// writes them only on Save or at a normal quit.
        /// </summary>
        private static void Set(string key, string value) { Prefs[key] = value; Save(); }
        private static string Get(string key, char type) => Prefs.TryGetValue(key, out var v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;

        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllLines(filePath, Prefs.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>Host-facing: set by Quit.</summary>
        public static bool HasQuit;
        /// <summary>
        /// Always Android here, while Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// Always English here, while Unity reports the language of the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        /// <summary>
        /// Only prints and raises HasQuit, so the program keeps running, whereas Unity closes the
        /// player application.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application quit"); HasQuit = true; }
        /// <summary>
        /// Only prints the URL, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        /// <summary>Host-facing: sends OnApplicationFocus to all active MonoBehaviours.</summary>
        public static void SendFocus(bool hasFocus) => Engine.SendAll("OnApplicationFocus", hasFocus);
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, AutoRotation = 5 }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        private static ScreenOrientation screenOrientation = ScreenOrientation.Portrait;

        /// <summary>Setting a fixed orientation turns the screen to it.</summary>
        public static ScreenOrientation orientation
        {
            get { return screenOrientation; }
            set
            {
                screenOrientation = value;
                if (value == ScreenOrientation.Portrait && width > height) SetResolution(height, width, true);
            }
        }

        /// <summary>Host-facing: changes the size and sends OnRectTransformDimensionsChange to all active MonoBehaviours.</summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            // The fullscreen argument is ignored here, while Unity applies it to the window.
            width = w;
            height = h;
            Engine.SendAll("OnRectTransformDimensionsChange");
        }

        internal static void Reset() { width = 1080; height = 1920; screenOrientation = ScreenOrientation.Portrait; }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>Fed by the host; the per-frame Down/Up states are derived at each frame.</summary>
    public static class Input
    {
        private static readonly HashSet<int> held = new HashSet<int>(), pressed = new HashSet<int>(), released = new HashSet<int>();
        private static HashSet<int> down = new HashSet<int>(), up = new HashSet<int>();
        public static Vector3 mousePosition { get; private set; }

        public static void SetMousePosition(Vector3 p) => mousePosition = p;
        public static void SetMouseButton(int button, bool isDown) => Set(-1 - button, isDown);
        public static void SetKey(KeyCode key, bool isDown) => Set((int)key, isDown);

        private static void Set(int code, bool isDown)
        {
            if (isDown && held.Add(code)) pressed.Add(code);
            else if (!isDown && held.Remove(code)) released.Add(code);
        }

        public static bool GetMouseButton(int button) => held.Contains(-1 - button);
        public static bool GetMouseButtonDown(int button) => down.Contains(-1 - button);
        public static bool GetMouseButtonUp(int button) => up.Contains(-1 - button);
        public static bool GetKeyDown(KeyCode key) => down.Contains((int)key);

        internal static void NextFrame()
        {
            down = new HashSet<int>(pressed);
            up = new HashSet<int>(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Text from Resources/PATH.* beside the program; art types come back blank, named by the path, when a file of that name exists.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The bounds are dropped here, whereas Unity keeps them in the public min and max fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type constructor is given, while Unity also takes two or three types and
        /// stores them in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
