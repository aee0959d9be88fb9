// Stand-in for the rest of the Unity engine that the game's scripts call: Time, Input and Event, Debug,
// Application, PlayerPrefs (kept in a file), renderers, Camera, audio (records what played; no output),
// SceneManager, PixelPerfectCamera and the UI components. Written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keyFrame == Time.frameCount && Engine.keyDown == key;
    }

    public enum EventType { KeyDown = 4, KeyUp, Repaint = 7 }

    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e)
        {
            Engine.exceptions.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept in a file (PLAYERPREFS_FILE, else PlayerPrefs.txt in the user's local data folder), as Unity keeps them between runs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        /// <summary>Not Unity API: the file the values live in; setting it loads that file.</summary>
        public static string path
        {
            get => file ??= Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt");
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(path)) return values;
                foreach (var line in File.ReadAllLines(path))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                    values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        bool wasVisible;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public virtual Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0)); }
        }
        bool Seen(Camera cam) => enabled && gameObject.activeInHierarchy && cam.View().Intersects(bounds);

        /// <summary>Sends OnBecameInvisible when a renderer that was in the camera's view leaves it.</summary>
        internal static void CheckVisibility()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            foreach (var r in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Renderer>()).ToList())
            {
                bool visible = r.Seen(cam);
                if (r.wasVisible && !visible) Engine.Send(r.gameObject, "OnBecameInvisible", null);
                r.wasVisible = visible;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect { get; set; } = 16f / 9f;
        public static Camera main =>
            Object.FindObjectsOfType<Camera>().OrderBy(c => c.tag == "MainCamera" ? 0 : 1).FirstOrDefault(c => c.enabled);
        internal Bounds View() => new Bounds(transform.position, new Vector3(2 * orthographicSize * aspect, 2 * orthographicSize, 0));
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    /// <summary>No audio output: Play records the clip's name in Engine.sounds.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt, pausedAt;
        bool playing, paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying => playing && !paused && (loop || clip == null || Time.unscaledTime - startedAt < clip.length);

        public void Play()
        {
            Engine.sounds.Add(clip?.name ?? gameObject.name);
            playing = true;
            paused = false;
            startedAt = Time.unscaledTime;
        }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (isPlaying) { paused = true; pausedAt = Time.unscaledTime; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Time.unscaledTime - pausedAt; } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Inside a frame the load happens at its end; outside, at once. The host registers what each name builds.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.U2D
{
    public class PixelPerfectCamera : Behaviour
    {
        public bool stretchFill;
    }
}

namespace UnityEngine.Events
{
    /// <summary>A listener list.</summary>
    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> a) => listeners.Add(a);
        public void Invoke(T value) { foreach (var a in listeners.ToList()) a(value); }
    }
}

namespace UnityEngine.UI
{

    public class ButtonClickedEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action a) => listeners.Add(a);
        public void Invoke() { foreach (var a in listeners.ToList()) a(); }
    }

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    /// <summary>Setting value to a new value invokes onValueChanged, as in Unity.</summary>
    public class Slider : Behaviour
    {
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; } = true;
    }
}
