using UnityEngine;
using System.Collections;
using Assets.Plugins.Scripts.Zero.Utils;
using Plugins.Utils;

namespace Assets.Plugins.Scripts.Zero.Utils{
    public class SimpleLoader {
        private SimpleLoader() {

        }
        /// <summary>
        /// Single shared instance; the constructor is private so no other instance can be made.
        /// </summary>
        static readonly SimpleLoader _instance = new SimpleLoader();
        public static SimpleLoader instance { get { return _instance; } }

        public delegate void OnLoaded(UnityEngine.Object obj, WWW www);

        public delegate void OnLoadFailed(string msg);

        public delegate void OnProgress(float progress);

        public IEnumerator Load(string filePath, OnLoaded onLoaded = null, OnLoadFailed onFailed = null, OnProgress onProgress = null, bool forceDownloadMode = false) {
            string fileRealPath = null;
            string fileExistsPath = string.Format("{0}/{1}", Application.persistentDataPath, filePath);
            if (!FileUtils.IsFileExists(fileExistsPath)) {
                fileExistsPath = string.Format("{0}/{1}", Application.streamingAssetsPath, filePath);
            }
            else {
                fileExistsPath = string.Format("file://{0}", fileExistsPath);
            }
            // The streaming-assets helper adds no prefix, so fileExistsPath passes through
            // unchanged.
            fileRealPath = PathUtils.TranFilePathForWWW_AtStreamingAssetsPath(fileExistsPath);
            WWW www = new WWW(fileRealPath);
            if (onProgress == null) {
                yield return www;
            }
            else {
                while (!www.isDone) {
                    onProgress(www.progress);
                    yield return null;
                }
            }
            if (www.error == null) {
                SimpleLogger.instance.Info("加载成功，url：{0}", fileRealPath);
                if (onLoaded != null) {
                    if (www.assetBundle != null) {
                        // The asset is looked up by the name FileUtils.GetAssetName returns for
                        // filePath, with ".assetbundle" removed.
                        string assetName = FileUtils.GetAssetName(filePath).Replace(".assetbundle", string.Empty);
                        onLoaded(www.assetBundle.LoadAsset(assetName), www);
                    }
                    else {
                        onLoaded(null, www);
                    }
                }
                if (www.assetBundle != null) {
                    // Unload(false) releases the bundle but keeps objects already loaded from it,
                    // such as the one handed to onLoaded.
                    www.assetBundle.Unload(false);
                }
                www.Dispose();
            }
            else {
                SimpleLogger.instance.Error("加载失败，url：{0}，错误信息：{1}", filePath, www.error);
                if (onFailed != null) {
                    onFailed(www.error);
                }
                www.Dispose();
            }
            // Reached on both outcomes, after the callbacks have run.
            yield return true;
        }
    }
}
