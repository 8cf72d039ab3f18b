using UnityEngine;
using Assets.Plugins.Scripts.Zero.Utils;
using Zero.Game.Consts;
using Logger = Zero.TelnoLio.Base.Logger;

namespace Assets.Scripts.Zero.Base.LoadManager
{
    /// <summary>
    /// One load of one url, shared by every request for it while it runs. The bundle file
    /// "url.assetbundle" is read through a WWW (the persistent copy before the StreamingAssets one);
    /// its main asset is the one named after the last path segment of the url.
    /// </summary>
    public class AssetLoader
    {
        public delegate void LoadComplete(AssetLoader loader);

        public UnityEngine.Object MainAsset { get; private set; }

        internal readonly AssetRecord record;
        private WWW _www;
        private AssetBundle _keptBundle;

        /// <summary>
        /// Starts loading at once unless the asset or its kept bundle is already at hand.
        /// </summary>
        internal AssetLoader(AssetRecord rec, UnityEngine.Object saved, AssetBundle kept)
        {
            record = rec;
            MainAsset = saved;
            _keptBundle = kept;
            if (saved == null && kept == null && GameDefine.LOAD_ASSETBUNDLE)
            {
                record.FileUrl = PathUtils.ToAbResFilePathForWww(record.Url + ".assetbundle");
                _www = new WWW(record.FileUrl);
            }
        }

        internal bool isDone { get { return _www == null || _www.isDone; } }

        /// <summary>
        /// Drops the load without calling anything back.
        /// </summary>
        internal void Cancel()
        {
            if (_www != null)
            {
                _www.Dispose();
                _www = null;
            }
        }

        /// <summary>
        /// Takes the main asset out of the finished load. Returns the bundle when it is to be kept
        /// open (NeedUnload off), and false through ok when the load failed.
        /// </summary>
        internal AssetBundle Finish(out bool ok)
        {
            ok = true;
            if (MainAsset != null)
                return null;
            string name = record.Url.Substring(record.Url.LastIndexOf('/') + 1);
            if (_keptBundle != null)
            {
                MainAsset = _keptBundle.LoadAsset(name);
                return null;
            }
            if (_www == null)
            {
                MainAsset = Resources.Load(record.Url);
                return null;
            }
            AssetBundle ab = string.IsNullOrEmpty(_www.error) ? _www.assetBundle : null;
            if (ab == null)
            {
                Logger.Error("AssetMgr: cannot load {0}: {1}", record.FileUrl, _www.error ?? "not an asset bundle");
                ok = false;
            }
            else
            {
                MainAsset = ab.LoadAsset(name);
                if (record.NeedUnload)
                {
                    ab.Unload(false);
                    ab = null;
                }
            }
            _www.Dispose();
            _www = null;
            return ab;
        }
    }
}
