/*
 * Writes log lines to a file and optionally mirrors them to the Unity console at a matching
 * severity. WriteLog goes through a delegate bound to Write in the constructor. Write holds a lock
 * shared by every instance, so concurrent lines do not interleave. Each line is flushed at once,
 * so the file has everything logged so far even if the process stops.
 */
namespace Plugins.Utils {
    using System;
    using System.IO;
    using UnityEngine;

    internal class SimpleLogWriter {
        FileStream _fs;
        StreamWriter _sw;
        Action<string, LogLevel, bool> _writeHandler;

        public SimpleLogWriter() {
            // The log goes to log/log_driver.txt under the writable store; if opening fails the
            // error, and every later line, only reaches the Unity console.
            string dir = string.Format("{0}/log", Application.persistentDataPath);
            string path = string.Format("{0}/log_driver.txt", dir);
            _writeHandler = Write;
            try {
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                }
                // FileShare.ReadWrite lets other handles read or write the file while this one
                // keeps it open.
                _fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                // Appends: writing from the start would leave the tail of an earlier, longer log.
                _fs.Seek(0, SeekOrigin.End);
                _sw = new StreamWriter(_fs);
            }
            catch (Exception ex) {
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Static, so all writer instances share it.
        /// </summary>
        static readonly object _locker = new object();

        public void WriteLog(string msg, LogLevel level, bool writeEditorLog) {
            _writeHandler(msg, level, writeEditorLog);
        }

        void Write(string msg, LogLevel level, bool writeEditorLog) {
            lock (_locker) {
                try {
                    if (writeEditorLog) {
                        // Levels not listed here write nothing to the console, though they still
                        // reach the file.
                        switch (level) {
                            case LogLevel.DEBUG:
                            case LogLevel.INFO:
                                Debug.Log(SimpleLogger.CustomLogFlag + msg);
                                break;
                            case LogLevel.WARNING:
                                Debug.LogWarning(SimpleLogger.CustomLogFlag + msg);
                                break;
                            case LogLevel.ERROR:
                            case LogLevel.EXCEPT:
                            case LogLevel.CRITICAL:
                                Debug.LogError(SimpleLogger.CustomLogFlag + msg);
                                break;
                        }
                    }
                    // _sw stays null when opening the file failed, and then only the console
                    // output happens.
                    if (_sw != null) {
                        _sw.WriteLine(msg);
                        _sw.Flush();
                    }
                }
                catch (Exception ex) {
                    // Write errors are reported and swallowed so logging never throws to the
                    // caller.
                    Debug.LogError(ex.Message);
                }
            }
        }
    }
}
