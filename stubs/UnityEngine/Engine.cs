// Stands in for Unity's engine services: Time, Screen, Application, Input, PlayerPrefs, Debug,
// LayerMask, Handheld and their enums. They report a fixed device (Linux player, 1280x720, on a
// local network); the host (runner, tests) may redirect the log through Debug.Output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static float s_timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float maximumDeltaTime { get; } = 0.3333333f;

        public static float realtimeSinceStartup
        {
            // Unity counts this from player start; here the stopwatch starts when the Time class
            // is initialised, and ResetClock does not restart it. time and frameCount move only
            // through Advance.
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set
            {
                if (value < 0f)
                    throw new ArgumentException("Time.timeScale is out of range. Needs to be between 0 and 100.");
                s_timeScale = value;
            }
        }

        internal static void Advance(float unscaledDt)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDt;
            deltaTime = unscaledDt * s_timeScale;
            time += deltaTime;
        }

        internal static void EndFrame()
        {
        }

        internal static void ResetClock()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            s_timeScale = 1f;
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3,
    }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        PS3 = 9,
        XBOX360 = 10,
        Android = 11,
        NaCl = 12,
        LinuxPlayer = 13,
        FlashPlayer = 15,
        MetroPlayerX86 = 18,
        MetroPlayerX64 = 19,
        MetroPlayerARM = 20,
        WP8Player = 21,
        BB10Player = 22,
        TizenPlayer = 23,
        PSP2 = 24,
        PS4 = 25,
        PSMPlayer = 26,
        XboxOne = 27,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    internal enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Application
    {

        private static string s_persistentDataPath;

        public static RuntimePlatform platform { get; } = RuntimePlatform.LinuxPlayer;


        public static NetworkReachability internetReachability { get; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// A folder the game may write: "PersistentData" beside the program, so separate builds
        /// do not share it.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                    s_persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(s_persistentDataPath);
                return s_persistentDataPath;
            }
        }

        /// <summary>The game's data folder: the folder that holds Resources/ (Resources.RootPath).</summary>
        public static string dataPath
        {
            get { return Path.GetDirectoryName(Path.GetFullPath(Resources.RootPath).TrimEnd(Path.DirectorySeparatorChar)); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>True once Quit was called; the host ends its frame loop then.</summary>
        public static bool QuitRequested { get; private set; }

        public static void Quit()
        {
            QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            // Unity loads the level over the following frames and keeps the old scene until the
            // load is done; here the old roots are destroyed and the new level is built inside
            // this call, before the AsyncOperation is even returned.
            EngineLoop.LoadLevel(levelName, false);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            // This load is also done at once, and the current scene is kept.
            EngineLoop.LoadLevel(levelName, true);
            return new AsyncOperation();
        }

    }

    // ---- input ----

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }

    /// <summary>
    /// Input state of the frame. No device is read and nothing feeds it: no touches, no mouse
    /// button held, every axis at rest.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; }
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        public static float GetAxis(string axisName) { return 0f; }
    }

    // ---- saved settings ----

    /// <summary>
    /// Kept in memory only, for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static void SetString(string key, string value) { s_values[key] = value; }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            // Unity returns what SetFloat stored; this stub has no SetFloat, and s_values only
            // ever gets int and string values, so GetFloat always returns defaultValue.
            return s_values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    // ---- logging ----

    public static class Debug
    {
        /// <summary>Host: where the log lines go (standard error by default).</summary>
        public static TextWriter Output { get; set; } = Console.Error;

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? string.Empty : type.ToString() + ": ";
            TextWriter w = Output;
            if (w != null)
            {
                lock (w)
                    w.WriteLine(prefix + text);
            }
        }
    }

    // ---- layers ----

    public struct LayerMask
    {
        private static readonly string[] s_names = new string[32];

        static LayerMask()
        {
            s_names[0] = "Default";
            s_names[1] = "TransparentFX";
            s_names[2] = "Ignore Raycast";
            s_names[4] = "Water";
            s_names[5] = "UI";
        }

        /// <summary>
        /// The project's layer names are set in the editor, not in code. Here the built-in ones
        /// keep their numbers and any other name gets the next free user layer (8..31) when first
        /// asked for, so each name keeps one layer for the whole run.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            lock (s_names)
            {
                for (int i = 0; i < 32; i++)
                    if (s_names[i] == layerName)
                        return i;
                for (int i = 8; i < 32; i++)
                    if (s_names[i] == null)
                    {
                        s_names[i] = layerName;
                        return i;
                    }
            }
            return -1;
        }

    }

    // ---- video ----

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3,
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3,
    }

    /// <summary>No video player here: a movie "plays" for no time and is logged.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }

    }
}
