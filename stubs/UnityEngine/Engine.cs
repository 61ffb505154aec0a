// Stand-in for the Unity engine's player loop, time, screen, log, PlayerPrefs and scene loading.
// EngineLoop and SceneManager.Register are the host's side: the program that loads the scripts
// (example/) calls them; they are not Unity API.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The host's frame loop (not Unity API).</summary>
    public static class EngineLoop
    {
        /// <summary>Unscaled length of one frame.</summary>
        public const float FrameSeconds = 1f / 60f;

        /// <summary>
        /// One frame: pending scene load, Start, FixedUpdate steps (0.02 s of scaled time each,
        /// each followed by the physics step), Update, coroutines, tweens, LateUpdate, then the
        /// objects destroyed during the frame.
        /// </summary>
        public static void Frame() => throw new NotImplementedException();

        /// <summary>Runs frames until that much game (scaled) time has passed.</summary>
        public static void Run(float seconds) => throw new NotImplementedException();
    }

    public static class Time
    {
        public static float time => throw new NotImplementedException();
        public static float deltaTime => throw new NotImplementedException();
        public static float unscaledTime => throw new NotImplementedException();
        public static float unscaledDeltaTime => throw new NotImplementedException();
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => throw new NotImplementedException();
        public static void LogError(object message) => throw new NotImplementedException();
    }

    /// <summary>Kept in the file named by the PLAYERPREFS_FILE setting (environment).</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => throw new NotImplementedException();
        public static void SetInt(string key, int value) => throw new NotImplementedException();
        public static float GetFloat(string key, float defaultValue = 0) => throw new NotImplementedException();
        public static void SetFloat(string key, float value) => throw new NotImplementedException();
        public static string GetString(string key, string defaultValue = "") => throw new NotImplementedException();
        public static void SetString(string key, string value) => throw new NotImplementedException();
        public static bool HasKey(string key) => throw new NotImplementedException();
        public static void Save() => throw new NotImplementedException();
    }

    public static class JsonUtility
    {
        /// <summary>Public fields of the object as JSON.</summary>
        public static string ToJson(object obj) => throw new NotImplementedException();
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => throw new NotImplementedException();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host registers the code that builds a scene (not Unity API).</summary>
        public static void Register(string sceneName, Action build) => throw new NotImplementedException();

        /// <summary>
        /// At the start of the next frame: destroys the scene's objects (not those kept by
        /// DontDestroyOnLoad), runs the registered builder, then Awake/OnEnable of what it built.
        /// </summary>
        public static void LoadScene(string sceneName) => throw new NotImplementedException();
    }
}
