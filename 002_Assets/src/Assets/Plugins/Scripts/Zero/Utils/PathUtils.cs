namespace Assets.Plugins.Scripts.Zero.Utils{
    using UnityEngine;

    public static class PathUtils {
        public static string TranFilePathForWWW_AtStreamingAssetsPath(string path) {
            string urlFront = string.Empty;
            // urlFront is string.Empty, so the path is returned exactly as given.
            string realPath = string.IsNullOrEmpty(urlFront) ? path : urlFront + path;
            return realPath;
        }

        /// <summary>
        /// 由于persistentData有读写权限问题，所以对于read操作，可以使用全路径访问
        /// </summary>
        static string TranFilePathForWWW_AtPersistentDataPath(string path) {
            string urlFront = "file://";
            string realPath = string.IsNullOrEmpty(urlFront) ? path : urlFront + path;
            return realPath;
        }

        public static string ToAbResFilePathForWww(string filePath) {
            string resFilePath = string.Format("{0}/{1}", FileUtils.resRoot, filePath);
            if (!FileUtils.IsFileExists(resFilePath)) {
                string streamingFilePath = string.Format("{0}/{1}", Application.streamingAssetsPath, filePath);
                resFilePath = TranFilePathForWWW_AtStreamingAssetsPath(streamingFilePath);
            }
            else {
                resFilePath = TranFilePathForWWW_AtPersistentDataPath(resFilePath);
            }
            return resFilePath;
        }
    }
}
