// Stand-in for the game engine (UnityEngine): Resources, loading from <Application.dataPath>/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] Extensions = { ".prefab.json", ".txt", ".bytes", ".wav", ".ogg", ".mp3" };
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        /// <summary>The first file at Resources/path with a known extension; the same object on each call.</summary>
        public static Object Load(string path)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            foreach (string ext in Extensions)
            {
                string file = basePath + ext;
                if (!File.Exists(file)) continue;
                Object o;
                if (!Loaded.TryGetValue(file, out o) || o == null)
                {
                    string name = Path.GetFileName(path);
                    if (ext == ".prefab.json") o = BundleFormat.BuildPrefab(File.ReadAllBytes(file), null, null);
                    else if (ext == ".txt" || ext == ".bytes") o = new TextAsset(name, File.ReadAllBytes(file));
                    else o = BundleFormat.Blank(typeof(AudioClip), name);
                    Loaded[file] = o;
                }
                return o;
            }
            return null;
        }

        /// <summary>Plain assets stay readable here (nothing to free); GameObjects and components are refused.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
                throw new ArgumentException("UnloadAsset may only be used on individual assets, not on " + assetToUnload.name);
        }
    }
}
