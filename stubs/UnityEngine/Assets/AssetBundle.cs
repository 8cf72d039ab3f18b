// Stand-in for the game engine (UnityEngine): AssetBundle, read from the zip bundles that 001_Zero/Bundles/Bundles.targets packs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private static readonly StringComparer Names = StringComparer.OrdinalIgnoreCase;
        private readonly Dictionary<string, byte[]> _prefabs = new Dictionary<string, byte[]>(Names);
        private readonly Dictionary<string, byte[]> _texts = new Dictionary<string, byte[]>(Names);
        private readonly Dictionary<string, Type> _blanks = new Dictionary<string, Type>(Names);
        private readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>(Names);
        private bool _unloaded;

        private AssetBundle() { }

        /// <summary>Null when the bytes are not a bundle (a zip holding bundle.json).</summary>
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            var ab = new AssetBundle();
            bool isBundle = false;
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(binary ?? Array.Empty<byte>()), ZipArchiveMode.Read))
                {
                    foreach (var entry in zip.Entries)
                    {
                        string file = entry.FullName.Replace('\\', '/');
                        if (file.EndsWith("/")) continue;
                        var ms = new MemoryStream();
                        using (var s = entry.Open()) s.CopyTo(ms);
                        if (file == "bundle.json") { isBundle = true; ab.ReadManifest(ms.ToArray()); }
                        else if (file.EndsWith(".prefab.json")) ab._prefabs[file.Substring(0, file.Length - 12)] = ms.ToArray();
                        else if (file.EndsWith(".lua") || file.EndsWith(".txt") || file.EndsWith(".bytes"))
                            ab._texts[file.Substring(0, file.LastIndexOf('.'))] = ms.ToArray();
                    }
                }
            }
            catch (InvalidDataException) { return null; }
            return isBundle ? ab : null;
        }

        private void ReadManifest(byte[] json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                JsonElement list;
                if (!doc.RootElement.TryGetProperty("placeholders", out list)) return;
                foreach (var p in list.EnumerateArray())
                {
                    string typeName = p.GetProperty("type").GetString();
                    Type t = BundleFormat.FindType(typeName);
                    if (t == null) Debug.LogError("AssetBundle: unknown placeholder type " + typeName);
                    else _blanks[p.GetProperty("name").GetString()] = t;
                }
            }
        }

        public Object LoadAsset(string name)
        {
            if (_unloaded || name == null) return null;
            Object o;
            if (_loaded.TryGetValue(name, out o)) return o;
            Type t;
            byte[] data;
            if (_blanks.TryGetValue(name, out t)) o = BundleFormat.Blank(t, name);
            else if (_texts.TryGetValue(name, out data)) o = new TextAsset(name, data);
            else if (_prefabs.TryGetValue(name, out data))
                return BundleFormat.BuildPrefab(data, LoadAsset, root => _loaded[name] = root);
            else return null;
            _loaded[name] = o;
            return o;
        }

        /// <summary>true also destroys the assets loaded from this bundle.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var o in _loaded.Values) if (o != null) DestroyImmediate(o);
            _loaded.Clear();
            _unloaded = true;
        }
    }
}
