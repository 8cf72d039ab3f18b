namespace Plugins.Utils {
    using System;
    using UnityEngine;

    public enum LogLevel { DEBUG, INFO, WARNING, ERROR, EXCEPT, CRITICAL }

    /// <summary>
    /// Start-up log: each line goes to log/log_driver.txt under the persistent folder and to the
    /// Unity console (prefixed with CustomLogFlag).
    /// </summary>
    public class SimpleLogger {
        public const string CustomLogFlag = "[Driver] ";

        static SimpleLogger _instance;
        readonly SimpleLogWriter _writer = new SimpleLogWriter();
        readonly string _root = Application.persistentDataPath;

        /// <summary>Made again if the persistent folder changed (a host restarting the engine).</summary>
        public static SimpleLogger instance {
            get {
                if (_instance == null || _instance._root != Application.persistentDataPath) {
                    _instance = new SimpleLogger();
                }
                return _instance;
            }
        }

        public void Info(string format, params object[] args) { Log(LogLevel.INFO, format, args); }
        public void Warning(string format, params object[] args) { Log(LogLevel.WARNING, format, args); }
        public void Error(string format, params object[] args) { Log(LogLevel.ERROR, format, args); }

        void Log(LogLevel level, string format, object[] args) {
            string msg = format;
            if (args != null && args.Length > 0) {
                // A message whose text has stray braces is kept as given rather than thrown on.
                try { msg = string.Format(format, args); }
                catch (FormatException) { msg = format + " " + string.Join(", ", args); }
            }
            _writer.WriteLog(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, msg), level, true);
        }
    }
}
