// Stand-in for the game engine (UnityEngine): Time, Application, Screen, Input (fed by the host), Debug, LayerMask, SceneManager.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter here, while in Unity 0.02 is only the default and scripts
        /// can set the value.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float realtimeSinceStartup { get { return (float)Engine.Clock.Elapsed.TotalSeconds; } }
        internal static void Reset() { time = deltaTime = 0; }
    }

    /// <summary>
    /// There is no Assert member (1) here, and the other values match Unity's.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public static string dataPath { get; internal set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath { get; internal set; } = dataPath + "/StreamingAssets";
        public static string persistentDataPath { get; internal set; } = dataPath + "/persistent";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always false here, as in a player build, while Unity gives true when running inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Never reports ReachableViaCarrierDataNetwork here, since any available network counts as
        /// local area, while Unity can tell a carrier data connection apart.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var h = logMessageReceived;
            if (h != null) h(condition, stackTrace, type);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Keys and touches given by the host (Engine.PressKey/AddTouch) are present during the next frame only.</summary>
    public static class Input
    {
        private static readonly object Gate = new object();
        private static HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>();
        private static readonly List<Touch> _pendingTouches = new List<Touch>();
        private static Touch[] _touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static int touchCount { get { return _touches.Length; } }
        public static Touch GetTouch(int index) { return _touches[index]; }

        internal static void Press(KeyCode k) { lock (Gate) _pendingKeys.Add(k); }
        internal static void AddTouch(Vector2 pos, TouchPhase phase, int fingerId)
        {
            lock (Gate)
            {
                _pendingTouches.RemoveAll(t => t.fingerId == fingerId);
                _pendingTouches.Add(new Touch { fingerId = fingerId, position = pos, phase = phase });
            }
        }
        internal static void NextFrame()
        {
            lock (Gate)
            {
                _down = _pendingKeys;
                _pendingKeys = new HashSet<KeyCode>();
                _touches = _pendingTouches.ToArray();
                _pendingTouches.Clear();
            }
        }
        internal static void Reset()
        {
            lock (Gate)
            {
                _pendingKeys.Clear(); _down.Clear(); _pendingTouches.Clear();
                _touches = new Touch[0];
            }
        }
    }

    /// <summary>Writes to standard output and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        [ThreadStatic] private static bool _inLog;

        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
        public static void LogError(object message) { Write(LogType.Error, message, new StackTrace(1, false).ToString()); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? ""); }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type == LogType.Exception ? type + ": " + text + "\n" + stackTrace : type + ": " + text);
            // The event is raised on the main thread only: messages from other threads reach it at the next frame.
            if (Thread.CurrentThread.ManagedThreadId != Engine.mainThread) { Engine.Post(() => Application.RaiseLog(text, stackTrace, type)); return; }
            if (_inLog) return;
            _inLog = true;
            try { Application.RaiseLog(text, stackTrace, type); }
            finally { _inLog = false; }
        }
    }

    public struct LayerMask
    {
        private static string[] _names;

        public static int NameToLayer(string layerName)
        {
            var names = Names();
            for (int i = 0; i < names.Length; i++) if (names[i] != null && names[i] == layerName) return i;
            return -1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? Names()[layer] ?? "" : ""; }

        private static string[] Names() { return _names ?? Load(Path.Combine(Application.dataPath, "Layers.txt")); }

        /// <summary>Reads the layer table ("index name" lines), from file or else from the program's folder.</summary>
        internal static string[] Load(string file)
        {
            var names = new string[32];
            if (!File.Exists(file)) file = Path.Combine(AppContext.BaseDirectory, "Layers.txt");
            if (File.Exists(file))
                foreach (var raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    int sp = line.IndexOf(' '), index;
                    if (sp > 0 && int.TryParse(line.Substring(0, sp), out index) && index >= 0 && index < 32) names[index] = line.Substring(sp + 1).Trim();
                }
            else Console.WriteLine("Warning: layer table Layers.txt not found");
            return _names = names;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are registered by the host (Engine.RegisterScene); a load happens at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName); }
    }
}
