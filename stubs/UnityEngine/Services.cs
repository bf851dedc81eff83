// Stand-in for Unity's services (the engine is not here): the log, time, text assets, player prefs,
// the application, remote settings and input, plus EngineLoop, which runs the frames Unity would run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        internal static int frameCount;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    // Settable here: no build sets them.
    public static class Application
    {
        public static string identifier = "com.Company.ProductName";
        public static bool isEditor;
    }

    public static class RemoteSettings
    {
        internal static readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public static event Action Updated;

        public static bool GetBool(string key, bool defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;

        // Stand-in only: stores the values the service delivers and raises Updated, as its answer does.
        public static void Deliver(params (string key, bool value)[] delivered)
        {
            foreach (var (key, value) in delivered) values[key] = value;
            Updated?.Invoke();
        }

        internal static void clear()
        {
            values.Clear();
            Updated = null;
        }
    }

    public enum KeyCode { Space = 32, Mouse0 = 323, JoystickButton0 = 330 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool anyKeyDown => pressed.Count > 0;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => pressed.Contains(KeyCode.Mouse0 + button);

        // Stand-in only: the key is down in the next frame.
        public static void Press(KeyCode key) => pressed.Add(key);
    }

    // Stand-in only: Unity runs its frames itself.
    public static class EngineLoop
    {
        // One frame: time advances, Start, Update, coroutines, then the frame's input is cleared.
        public static void Step(float deltaTime)
        {
            Time.time += deltaTime;
            Time.frameCount++;
            var behaviours = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var b in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.call("Start");
            }
            foreach (var b in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy)) b.call("Update");
            foreach (var b in behaviours)
            {
                if (!b.gameObject.activeInHierarchy) b.coroutines.Clear();
                foreach (var c in b.coroutines.ToArray())
                {
                    if (Time.frameCount >= c.resumeFrame && Time.time >= c.resumeTime && !b.step(c)) b.coroutines.Remove(c);
                }
            }
            Input.pressed.Clear();
        }

        // A fresh start: every object destroyed, the stand-in's stores and settable statics cleared.
        public static void Reset()
        {
            foreach (var g in GameObject.scene)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            GameObject.scene.Clear();
            PlayerPrefs.values.Clear();
            RemoteSettings.clear();
            Input.pressed.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            Screen.width = 1920;
            Screen.height = 1080;
            Application.identifier = "com.Company.ProductName";
            Application.isEditor = false;
            AppsFlyer.calls.Clear();
            AdNetworkController.instance = new AdNetworkController();
        }
    }
}
