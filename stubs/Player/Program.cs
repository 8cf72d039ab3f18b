// Stand-in for the game engine's player (the host): sets the application paths, builds the objects of the
// start scene and of the UGameStart scene, then runs frames and feeds keys and touches typed on stdin.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Assets.Plugins.Scripts.Zero;
using UnityEngine;

namespace Player
{
    public static class Host
    {
        /// <summary>Resets the engine to a fresh start: the start scene's object with Driver, and UGameStart registered.</summary>
        public static void Start(string dataPath, string persistentDataPath)
        {
            Engine.Reset(dataPath, persistentDataPath);
            Engine.RegisterScene("UGameStart", BuildGameStart);
            new GameObject("Driver").AddComponent<Driver>();
        }

        private static void BuildGameStart()
        {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 1f, -10f);

            var root = new GameObject("URoot");
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.layer = 5;
            canvas.transform.SetParent(root.transform, false);
            canvas.AddComponent<Canvas>();
            var rect = (RectTransform)canvas.transform;
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

            var low = new GameObject("LowLayer", typeof(RectTransform));
            low.layer = 5;
            low.transform.SetParent(canvas.transform, false);
            var lowRect = (RectTransform)low.transform;
            lowRect.anchorMin = Vector2.zero;
            lowRect.anchorMax = Vector2.one;
            lowRect.sizeDelta = Vector2.zero;
        }
    }

    public static class Program
    {
        /// <summary>--persistent DIR (default ./persistent in the output folder); --frames N: quit after N frames,
        /// else when stdin says quit or closes. 30 frames a second. Lines: a KeyCode name, touch X Y [began|moved|ended], quit.</summary>
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
            string persistent = Path.Combine(dataPath, "persistent");
            int frames = -1;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--persistent") persistent = Path.GetFullPath(args[++i]);
                else if (args[i] == "--frames") frames = int.Parse(args[++i], CultureInfo.InvariantCulture);
            }
            Host.Start(dataPath, persistent);

            var lines = new ConcurrentQueue<string>();
            bool closed = false;
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Enqueue(line);
                Volatile.Write(ref closed, true);
            }) { IsBackground = true };
            reader.Start();

            // Frames run in real time (30 a second), so downloads and time-outs behave as on a device.
            var clock = Stopwatch.StartNew();
            bool quit = false;
            for (long frame = 1; (frames < 0 || frame <= frames) && !quit; frame++)
            {
                if (frames < 0 && Volatile.Read(ref closed) && lines.IsEmpty) break;
                while (lines.TryDequeue(out string command))
                    if (!Run(command.Trim())) quit = true;
                Engine.Step(1f / 30);
                long wait = frame * 1000 / 30 - clock.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }
            Engine.Quit();
            return 0;
        }

        /// <summary>Feeds one stdin line to the next frame; false on quit (after that frame).</summary>
        private static bool Run(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            TouchPhase phase = TouchPhase.Began;
            if (words.Length == 0) return true;
            if (words[0] == "quit") return false;
            if (words[0] == "touch" && words.Length >= 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y) && (words.Length == 3 || Enum.TryParse(words[3], true, out phase)))
                Engine.AddTouch(new Vector2(x, y), phase);
            else if (words.Length == 1 && Enum.TryParse(words[0], true, out KeyCode key)) Engine.PressKey(key);
            else Console.Error.WriteLine("Player: unknown command: " + line);
            return true;
        }
    }
}
