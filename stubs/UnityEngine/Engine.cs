// Stand-in for the Unity engine's player loop, time, screen, log, PlayerPrefs and scene loading.
// EngineLoop and SceneManager.Register are the host's side: the program that loads the scripts
// (example/) calls them; they are not Unity API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's frame loop (not Unity API).</summary>
    public static class EngineLoop
    {
        /// <summary>Unscaled length of one frame.</summary>
        public const float FrameSeconds = 1f / 60f;

        internal static int _frame;
        private static double _fixedTime;

        /// <summary>
        /// One frame: pending scene load, Start, FixedUpdate steps (0.02 s of scaled time each,
        /// each followed by the physics step), Update, coroutines, tweens, LateUpdate, then the
        /// objects destroyed during the frame.
        /// </summary>
        public static void Frame()
        {
            _frame++;
            if (SceneManagement.SceneManager._pending != null) SceneManagement.SceneManager.Load();
            foreach (var c in Object.Components())
            {
                if (!c._on || c._started) continue;
                c._started = true;
                Object.Call(c, "Start");
            }
            Time._unscaledDeltaTime = FrameSeconds;
            Time._deltaTime = FrameSeconds * Time.timeScale;
            Time._time += Time._deltaTime;
            Time._unscaledTime += FrameSeconds;
            for (_fixedTime += Time._deltaTime; _fixedTime >= Time.fixedDeltaTime - 1e-6; _fixedTime -= Time.fixedDeltaTime)
            {
                Time._fixed = true;
                Object.Message("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time._fixed = false;
            }
            Object.Message("Update");
            MonoBehaviour.Resume();
            DG.Tweening.DOTween.Update(Time._deltaTime, Time._unscaledDeltaTime);
            Object.Message("LateUpdate");
            Object.Flush();
        }

        /// <summary>Runs frames until that much game (scaled) time has passed.</summary>
        public static void Run(float seconds)
        {
            var end = Time._time + seconds - 1e-6;
            for (var frames = seconds / FrameSeconds * 20; Time._time < end && frames-- > 0;) Frame();
        }
    }

    public static class Time
    {
        internal static double _time, _unscaledTime;
        internal static float _deltaTime, _unscaledDeltaTime;
        internal static bool _fixed;

        public static float time => (float)_time;
        public static float deltaTime => _fixed ? fixedDeltaTime : _deltaTime;
        public static float unscaledTime => (float)_unscaledTime;
        public static float unscaledDeltaTime => _unscaledDeltaTime;
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in the file named by the PLAYERPREFS_FILE setting (environment).</summary>
    public static class PlayerPrefs
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private static Dictionary<string, string> _prefs;
        private static string _path;

        /// <summary>Loaded from the file, again whenever the setting names another file.</summary>
        private static Dictionary<string, string> Prefs
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs";
                if (path != _path)
                {
                    _path = path;
                    _prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return _prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, Invariant, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString(Invariant));
        public static float GetFloat(string key, float defaultValue = 0) =>
            Prefs.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, Invariant, out var f) ? f : defaultValue;
        public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", Invariant));
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>Written to the file at once, so the host's end of input loses nothing.</summary>
        public static void SetString(string key, string value)
        {
            var prefs = Prefs;
            prefs[key] = value;
            File.WriteAllText(_path, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        /// <summary>Every Set has already written the file.</summary>
        public static void Save() { }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Public fields of the object as JSON.</summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        /// <summary>Sets the public fields named in the JSON; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            foreach (var p in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                var f = objectToOverwrite.GetType().GetField(p.Name);
                f?.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, Options));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static string _pending;

        /// <summary>The host registers the code that builds a scene (not Unity API).</summary>
        public static void Register(string sceneName, Action build) => Builders[sceneName] = build;

        /// <summary>
        /// At the start of the next frame: destroys the scene's objects (not those kept by
        /// DontDestroyOnLoad), runs the registered builder, then Awake/OnEnable of what it built.
        /// </summary>
        public static void LoadScene(string sceneName) => _pending = sceneName;

        internal static void Load()
        {
            var build = Builders[_pending];
            _pending = null;
            Object.Flush();
            foreach (var g in Object.All.ToArray())
                if (g.transform._parent is null && !g._keep) Object.Kill(g);
            Object._building = true;
            build();
            Object._building = false;
            foreach (var c in Object.Components()) Object.Sync(c);
        }
    }
}
