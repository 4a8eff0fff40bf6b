// Stand-in for Unity's runtime settings and services: Time (advanced by Engine.Step), Application (platform and
// paths are settings the host sets; LoadLevelAsync loads a blank scene with a main camera), PlayerPrefs (kept in memory for the
// process), Screen, SystemInfo (this machine's values).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Holds these settings as plain static fields that a test can set and reset, and only Advance
    /// moves Time, so every clock, realtimeSinceStartup included, follows the stepped game time and
    /// never the machine's real clock.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static float fixedTime { get; set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        // Set by Quit(); the host ends its frame loop when it sees it.
        public static bool quitRequested;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // The one handler told of each message Debug logs; Engine.Reset drops it.
        internal static LogCallback s_logCallback;

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_logCallback = handler;
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        // Scenes are engine assets and are not written: loading one destroys the objects of the last scene (those not
        // kept by DontDestroyOnLoad) and leaves a blank scene holding what an empty scene holds, its main camera.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (go.transform.parent == null && !go.m_dontDestroyOnLoad)
                    Object.Destroy(go);
            }
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            return new AsyncOperation();
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            // This stub adds nothing to the scene, while Unity loads the named scene's objects
            // alongside the ones already there.
            return new AsyncOperation();
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return s_values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_values[key] = value;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.AutoRotation;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// These are fixed values, while Unity reports the actual graphics device and its memory.
        /// </summary>
        public static string graphicsDeviceName { get { return "none"; } }
        public static int graphicsMemorySize { get { return 0; } }
    }
}
