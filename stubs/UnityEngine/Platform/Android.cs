// Stand-in for the game engine (UnityEngine): the Android bridge, answered by a plain phone + channel SDK (AndroidSdk).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // The phone and its channel SDK. Answers come from Settings (tests may change them; a null
    // reply value means the SDK never answers); every call is recorded in Calls as
    // "method" or "method(arg1, arg2, ...)". Replies reach the game as the real SDK's
    // UnitySendMessage does: on the main thread, to the object "Main Camera".
    public static class AndroidSdk
    {
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public static readonly List<string> Calls = new List<string>();
        // The methods that answer through a message to "Main Camera", and the message names.
        static readonly Dictionary<string, string> s_Replies = new Dictionary<string, string> {
            ["checkAppVersion"] = "callback_checkAppVersion", ["login"] = "callback_login", ["switchUser"] = "callback_switchUser" };

        static AndroidSdk() { Reset(); }

        // Restores the default settings and clears the recorded calls.
        public static void Reset()
        {
            lock (Calls) Calls.Clear();
            lock (Settings)
            {
                Settings.Clear();
                Settings["checkAppVersion"] = "0";   // "4" would mean: a newer app must be installed
                Settings["login"] = "{\"uid\":\"10001\",\"token\":\"local-token\",\"userName\":\"player\",\"platformId\":\"1\"}";
                Settings["switchUser"] = "{\"uid\":\"10002\",\"token\":\"local-token-2\",\"userName\":\"player2\",\"platformId\":\"1\"}";
                Settings["getPhoneInfo"] = "{\"deviceId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"model\":\"" + Esc(SystemInfo.deviceModel) +
                    "\",\"os\":\"" + Esc(SystemInfo.operatingSystem) + "\",\"memory\":\"" + SystemInfo.systemMemorySize + "\"}";
                Settings["getPlatformId"] = "1";
                Settings["getVersionCode"] = "1";
                Settings["CallByLua"] = "";          // "CallByLua.<method>" answers one method
            }
        }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\"", "\\\"");
        static string Setting(string key, out bool found) { lock (Settings) { found = Settings.TryGetValue(key, out var v); return v; } }

        public static void Record(string method, object[] args)
        {
            var s = args == null || args.Length == 0 ? method : method + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            lock (Calls) Calls.Add(s);
            Debug.Log("AndroidSdk: " + s);
        }

        // The activity's methods.
        internal static object Call(string method, object[] args, Type ret)
        {
            Record(method, args);
            if (s_Replies.TryGetValue(method, out var msg))
            {
                var arg = Setting(method, out _);
                if (arg != null) Engine.Post(() => { var go = GameObject.Find("Main Camera"); if (go != null) go.SendMessage(msg, arg); else Debug.LogWarning("SendMessage: object Main Camera not found!"); });
                return null;
            }
            string v;
            if (method == "GetTotalPrivateDirtyMem") { v = Setting(method, out bool f); if (!f || v == null) return PrivateMemoryKb(); }
            else if (method == "CallByLua") { v = Setting("CallByLua." + (args.Length > 0 ? args[0] : ""), out bool f); if (!f) v = Setting("CallByLua", out _); }
            else v = Setting(method, out _);
            if (ret == null || v == null) return null;
            return ret == typeof(string) ? v : Convert.ChangeType(v, ret, CultureInfo.InvariantCulture);
        }

        // This process's private memory in kB (as Android's getTotalPrivateDirty), from /proc/self/status.
        public static int PrivateMemoryKb()
        {
            try
            {
                string rss = null;
                foreach (var l in File.ReadAllLines("/proc/self/status"))
                {
                    if (l.StartsWith("RssAnon:")) return int.Parse(l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                    if (l.StartsWith("VmRSS:")) rss = l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1];
                }
                if (rss != null) return int.Parse(rss);
            }
            catch (Exception) { }
            return (int)(Environment.WorkingSet / 1024);
        }
    }

    public class AndroidJavaObject
    {
        internal readonly string m_Class;
        internal bool m_IsActivity;
        internal AndroidJavaObject(string className) { m_Class = className; }
        public void Call(string methodName, params object[] args) => Invoke(methodName, args, null);
        public T Call<T>(string methodName, params object[] args) => (T)Convert(Invoke(methodName, args, typeof(T)), typeof(T));
        public T GetStatic<T>(string fieldName)
        {
            if (m_Class == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") { m_IsActivity = true };
            return default;
        }
        object Invoke(string method, object[] args, Type ret)
        {
            if (m_IsActivity) return AndroidSdk.Call(method, args ?? new object[0], ret);
            AndroidSdk.Record(m_Class + "." + method, args); return null;
        }
        static object Convert(object v, Type t) => v ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Handheld
    {
        public static void Vibrate() => AndroidSdk.Record("Handheld.Vibrate", null);
    }
}
