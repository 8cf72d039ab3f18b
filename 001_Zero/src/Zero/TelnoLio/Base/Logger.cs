using System;
using UnityEngine;

namespace Zero.TelnoLio.Base
{
    /// <summary>
    /// Game log through the engine's Debug. The format is applied only when args are given, so a
    /// plain message may hold braces.
    /// </summary>
    public static class Logger
    {
        private static bool _showStack = false;

        /// <summary>
        /// When on, each message carries the stack of its caller.
        /// </summary>
        public static void SetShowStackState(bool showStack)
        {
            _showStack = showStack;
        }

        public static void Info(string format, params object[] args)
        {
            Debug.Log(Format(format, args));
        }

        public static void Warning(string format, params object[] args)
        {
            Debug.LogWarning(Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            Debug.LogError(Format(format, args));
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Debug.LogError(Format("Assertion failed", null));
            }
        }

        public static void Assert(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                Debug.LogError(Format("Assertion failed: " + format, args));
            }
        }

        /// <summary>
        /// Called when the game exits; the logger goes back to its start settings.
        /// </summary>
        public static void Release()
        {
            _showStack = false;
        }

        private static string Format(string format, object[] args)
        {
            string msg = (args != null && args.Length > 0) ? string.Format(format, args) : format;
            return _showStack ? msg + "\n" + new System.Diagnostics.StackTrace(2, true) : msg;
        }
    }
}
