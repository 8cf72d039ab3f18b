using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Zero.Base.LoadManager
{
    /// <summary>
    /// Asset loads by url. Requests for a url that is still loading share its record; callbacks
    /// are called from Update (once a frame, from Main), never from AddLoad. A cancelled request
    /// is not called back. A failed load (bundle missing or unreadable) calls the error callbacks;
    /// when none were given, the complete callbacks are called with MainAsset null, which the
    /// callers take as the failure. NeedSave keeps the main asset, so later loads of the url are
    /// served from memory; NeedUnload off keeps the bundle open and later loads read from it.
    /// </summary>
    public class AssetMgr
    {
        private static readonly List<AssetLoader> _loading = new List<AssetLoader>();
        private static readonly Dictionary<string, UnityEngine.Object> _saved = new Dictionary<string, UnityEngine.Object>();
        private static readonly Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();

        public static void AddLoad<T>(string url, AssetLoader.LoadComplete complete, bool needSave = true, bool needUnload = true, AssetLoader.LoadComplete error = null)
        {
            AssetLoader loader = Find(url);
            if (loader == null)
            {
                AssetRecord record = new AssetRecord { type = typeof(T), Url = url, NeedSave = needSave, NeedUnload = needUnload };
                UnityEngine.Object saved;
                AssetBundle kept;
                _saved.TryGetValue(url, out saved);
                _bundles.TryGetValue(url, out kept);
                loader = new AssetLoader(record, saved, kept);
                _loading.Add(loader);
            }
            else
            {
                // Shared: the asset is kept if any request asks for it, the bundle is unloaded only
                // if every request allows it.
                loader.record.NeedSave |= needSave;
                loader.record.NeedUnload &= needUnload;
            }
            loader.record.AddComplete(complete);
            loader.record.AddError(error);
        }

        /// <summary>
        /// Withdraws one complete callback; the load itself stops when no complete callback is left.
        /// </summary>
        public static void CancelLoad<T>(string url, AssetLoader.LoadComplete complete)
        {
            AssetLoader loader = Find(url);
            if (loader != null && loader.record.RemoveComplete(complete) == 0)
            {
                _loading.Remove(loader);
                loader.Cancel();
            }
        }

        public static void Update()
        {
            if (_loading.Count == 0)
                return;
            List<AssetLoader> finished = _loading.FindAll(l => l.isDone);
            foreach (AssetLoader loader in finished)
            {
                // Taken off the list before calling back, so callbacks may load or cancel the same
                // url; one cancelled by an earlier callback of this frame is skipped.
                if (!_loading.Remove(loader))
                    continue;
                AssetRecord record = loader.record;
                bool ok;
                AssetBundle ab = loader.Finish(out ok);
                if (ab != null)
                    _bundles[record.Url] = ab;
                if (ok && record.NeedSave && loader.MainAsset != null)
                    _saved[record.Url] = loader.MainAsset;
                // RemoveError(null) removes nothing and gives the number of error callbacks.
                if (!ok && record.RemoveError(null) > 0)
                    record.DoError(loader);
                else
                    record.DoComplete(loader);
            }
        }

        private static AssetLoader Find(string url)
        {
            return _loading.Find(l => l.record.Url == url);
        }
    }
}
