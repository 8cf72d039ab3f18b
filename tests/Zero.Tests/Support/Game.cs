/*
 * Support for the in-process tests: GameFixture boots the game once for the "game" collection, and
 * Game holds the folders, the captured log and the Lua calling helper they share. Boot copies the
 * shipped Lua bundle into a fresh persistent folder with the test Lua modules added, starts the
 * Player host, and waits for OnAppInited and for the start view to go. Each log message is
 * appended to one list under a lock; tests take a Mark before acting and search only lines logged
 * after it. Parallel test runs are turned off for the whole assembly, as all tests drive the one
 * engine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Assets.Plugins.Scripts.Zero.UpdateSys;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zero.Tests
{
    // One start of the game through the Player's own start-up, shared by the in-process tests.
    public sealed class GameFixture
    {
        /// <summary>
        /// xUnit makes this once, before the collection's first test.
        /// </summary>
        public GameFixture() { Game.Boot(); }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    public static class Game
    {
        public static readonly string Data = AppContext.BaseDirectory.TrimEnd('/');
        public static string Persistent;
        static readonly List<string> log = new List<string>();

        static Game()
        {
            // Hooked in the static constructor, so capture starts before Boot; the lock pairs with
            // the readers below.
            Application.logMessageReceived += (text, stack, type) => { lock (log) log.Add(text); };
        }

        public static string NewFolder()
        {
            // A new unique folder on each call, so no run sees another's files.
            string dir = Path.Combine(Path.GetTempPath(), "zero-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Starts the game with the test Lua modules added to the Lua bundle in the persistent folder (read before the
        // shipped one); runs frames until Lua is in.
        public static void Boot()
        {
            Persistent = NewFolder();
            AddTestLua(Persistent);
            // Set before the Player starts, the same address PlayerRun uses by default.
            DriverUpdate.AssetServerUrl = "http://127.0.0.1:9/";
            AndroidSdk.Reset();
            Player.Host.Start(Data, Persistent);
            Assert.True(Until(() => Logged("GameInit.OnAppInited")), "the game did not reach GameInit.OnAppInited");
            Assert.True(Until(() => GameObject.Find("UFirstLoadView(Clone)") == null), "the start view was not disposed");
        }

        static void AddTestLua(string persistent)
        {
            string target = Path.Combine(persistent, "Zero/Lua/lua.assetbundle");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // File.Copy throws if the target exists; the folder is new on each Boot, so it does
            // not.
            File.Copy(Path.Combine(Data, "StreamingAssets/Zero/Lua/lua.assetbundle"), target);
            using (var zip = ZipFile.Open(target, ZipArchiveMode.Update))
            {
                var names = new List<string>();
                foreach (string file in Directory.GetFiles(Path.Combine(Data, "Lua"), "*.lua"))
                {
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
                    names.Add(Path.GetFileNameWithoutExtension(file));
                }
                var prefab = zip.GetEntry("lua.prefab.json");
                string json;
                using (var r = new StreamReader(prefab.Open())) json = r.ReadToEnd();
                // The entry is read fully before it is deleted and written again under the same
                // name.
                prefab.Delete();
                // Adds one asset entry per module at the front of the list, each followed by a
                // comma; names A and B give "list": [{"asset": "A"}, {"asset": "B"}, then the old
                // entries. It only matches the exact text "list": [ with one space.
                json = json.Replace("\"list\": [", "\"list\": [" + string.Concat(names.Select(n => "{\"asset\": \"" + n + "\"}, ")));
                using (var w = new StreamWriter(zip.CreateEntry("lua.prefab.json").Open())) w.Write(json);
            }
        }

        // Runs frames in real time (background downloads go on) until cond holds.
        public static bool Until(Func<bool> cond, double seconds = 15)
        {
            var clock = Stopwatch.StartNew();
            // cond is checked before any frame, so a condition already true returns at once with
            // no step; after seconds of wall-clock time it gives false.
            while (!cond())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                Engine.Step();
                Thread.Sleep(2);
            }
            return true;
        }

        public static int Mark() { lock (log) return log.Count; }

        public static bool Logged(string text, int since = 0)
        {
            // since skips the earlier lines; any substring match counts.
            lock (log) return log.Skip(since).Any(l => l.Contains(text));
        }

        public static List<string> LogSince(int since) { lock (log) return log.Skip(since).ToList(); }

        // Calls a Lua function (test modules are required by name first).
        public static object[] Lua(string function, params object[] args)
        {
            // The module is the text before the first dot, so TestScene.LoadEffect requires
            // TestScene; Lua's require loads a module once and later calls return it.
            string module = function.Split('.')[0];
            LuaScriptMgr.Instance.CallLuaFunction("require", module);
            return LuaScriptMgr.Instance.CallLuaFunction(function, args);
        }
    }
}
