/*
 * Runs the Player as a separate dotnet process with its own persistent folder and asset server
 * address, collecting stdout and stderr lines into one list as they arrive. Tests poll that list
 * with WaitFor, type commands with Send and end the run with Quit; Dispose kills the process if it
 * is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Zero.Tests
{
    // The Player run as its users run it: a process of its own, fed on stdin, read on stdout.
    public sealed class PlayerRun : IDisposable
    {
        readonly Process process;
        readonly List<string> lines = new List<string>();
        public readonly string Persistent;

        public PlayerRun(string persistent = null, string server = "http://127.0.0.1:9/")
        {
            Persistent = persistent ?? Game.NewFolder();
            // Both paths are quoted so spaces in them survive.
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Game.Data, "Player.dll") + "\" --persistent \"" + Persistent + "\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            };
            info.Environment["ZERO_ASSET_SERVER"] = server;
            process = Process.Start(info);
            // A null Data marks the end of that stream and is not stored.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>
        /// A copy taken under the lock, so callers can enumerate it while lines keep arriving.
        /// </summary>
        public List<string> Lines { get { lock (lines) return lines.ToList(); } }

        public bool WaitFor(string text, double seconds = 20)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                if (Lines.Any(l => l.Contains(text))) return true;
                // Once the process has exited, a short wait lets the last buffered lines arrive
                // before one final check.
                if (process.HasExited) { Thread.Sleep(200); return Lines.Any(l => l.Contains(text)); }
                Thread.Sleep(20);
            }
            return false;
        }

        public void Send(string line) { process.StandardInput.WriteLine(line); process.StandardInput.Flush(); }

        // Types quit and waits for the Player to end.
        public int Quit()
        {
            Send("quit");
            // Killed after 20 s; the parameterless WaitForExit then also waits for the redirected
            // output to be read out.
            if (!process.WaitForExit(20000)) process.Kill();
            process.WaitForExit();
            return process.ExitCode;
        }

        public void Dispose() { if (!process.HasExited) process.Kill(); process.Dispose(); }
    }
}
