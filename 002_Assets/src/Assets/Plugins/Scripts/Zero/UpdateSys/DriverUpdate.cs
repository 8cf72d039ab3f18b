/*
 * Runs the startup asset bundle update. StartUpdate starts two loads side by side: the bundled
 * local version file and the server version file. When the server version parses,
 * StartLoadAssetInit compares the two, and a changed asset bundle version fetches both bundle
 * lists. The entries that differ are then downloaded one by one with retries, and progress is
 * pushed to StartLoadView. The new version and list files are first saved as temp files under
 * persistentDataPath. EnterGameCallback renames them over the real ones only when the flags and
 * _updateOk allow it, then invokes the callback handed to StartUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Plugins.Scripts.Zero.Utils;
using Assets.Plugins.Scripts.Zero.View;
using Plugins.Utils;
using UnityEngine;

namespace Assets.Plugins.Scripts.Zero.UpdateSys
{
    public class DriverUpdate : MonoBehaviour
    {
        private const string VersionAssetbundleFile = "version.assetbundle";
        /// <summary>
        /// The server version bundle is saved under this name first and is only renamed to
        /// VersionAssetbundleFile inside EnterGameCallback.
        /// </summary>
        private const string VersionAssetbundleTempFile = "versionTemp.assetbundle";

        private const string AssetbundleListFile = "assetbundlelist.assetbundle";
        /// <summary>
        /// Same temp-then-rename scheme as the version file, applied to the server bundle list.
        /// </summary>
        private const string AssetbundleListTempFile = "assetbundlelistTemp.assetbundle";

        /// <summary>
        /// Compared against string.Compare results: any result of at least one (server string
        /// orders after local) counts as newer, and zero means identical strings.
        /// </summary>
        private const int NeedToDownload = 1;
        private const int VersionEqual = 0;

        /// <summary>
        /// UpdateFile loops while tryCount &lt;= RetryCount, so each file gets up to four attempts,
        /// and each attempt is a Downloader call with its own internal retries.
        /// </summary>
        private const int RetryCount = 3;

        /// <summary>Asset server root (ends with "/"); the env var ZERO_ASSET_SERVER overrides it.</summary>
        public static string AssetServerUrl = System.Environment.GetEnvironmentVariable("ZERO_ASSET_SERVER") ?? "https://assets.example/Android/";

        /// <summary>
        /// Assigned in Awake and dereferenced by StartUpdate, so a DriverUpdate must have run Awake
        /// before StartUpdate is called, or a NullReferenceException is thrown.
        /// </summary>
        private static DriverUpdate _instance;
        private static System.Action _callback;

        private string _localAssetbundleVersion;
        private string _localApkVersion;


        private string _serverAssetbundleVersion;
        private string _serverApkVersion;
        /// <summary>
        /// Cleared by a failed bundle list download or a failed file; while false,
        /// EnterGameCallback commits neither temp file.
        /// </summary>
        private bool _updateOk = true;
        private string _updateError = string.Empty;

        /// <summary>
        /// Set when the asset bundle versions differ; gates committing the temp version file.
        /// </summary>
        private bool _isDownloadVersionFile;
        /// <summary>
        /// Set only when at least one file will be downloaded; gates committing the temp bundle
        /// list.
        /// </summary>
        private bool _isDownloadAssetbundleListFile;

        void Awake()
        {
            _instance = this;
        }

        // ============对外方法===============

        public static void StartUpdate(System.Action callBack)
        {
            // Kept static so the instance's coroutines can reach it from EnterGameCallback.
            _callback = callBack;
            _instance.Init();
        }

        private void Init()
        {
            StartCoroutine(OnUpdateHandle());
        }

        IEnumerator OnUpdateHandle()
        {
            // Neither load waits for the other; the server version's success callback is what
            // drives the rest of the update.
            StartCoroutine(LoadLocalVersion());
            StartCoroutine(LoadServerVersion());

            yield return true;
        }


        IEnumerator LoadLocalVersion()
        {
            //更新步骤2：读取本地版本号
            StartCoroutine(SimpleLoader.instance.Load( //文件下载
                VersionAssetbundleFile,
                (obj, www) =>
                { //下载资源地址
                    var textAsset = obj as TextAsset;
                    if (textAsset != null)
                    {
                        var versionStrings = FileUtils.GetVersionStrings(textAsset.text);

                        // Index 0 is read as the APK version and index 1 as the asset bundle
                        // version; with fewer than two parts the local fields stay unset.
                        if (versionStrings.Length >= 2)
                        {
                            _localApkVersion = versionStrings[0];
                            _localAssetbundleVersion = versionStrings[1];
                            SimpleLogger.instance.Info("获取本地版本文件成功：_localApkVersion = " + _localApkVersion + ",_localAssetbundleVersion = " + _localAssetbundleVersion);

                            //显示当前版本号
                            StartLoadView.Instance.SetVersionText(_localAssetbundleVersion);
                        }
                    }
                }, (msg) =>
                {
                    // Only logs; the local version fields keep whatever they held before, null on
                    // a first run.
                    SimpleLogger.instance.Error("获取本地版本文件失败");
                }, //下载失败回调
                null, //下载进度回调
                forceDownloadMode: false)); //forceDownloadMode，是否强制直接从服务器下载资源，若是则不会从编辑器AssetsBundles中读取

            yield return true;
        }

        IEnumerator LoadServerVersion()
        {
            //更新步骤3：读取服务器版本号
            StartCoroutine(Downloader.instance.DownloadFile(
                AssetServerUrl + VersionAssetbundleFile,
                false,
                (www) =>
                { //下载成功回调
                    // Every parse failure below falls through to EnterGameCallback. The game then
                    // starts with the current assets, and nothing is committed because
                    // _isDownloadVersionFile is still false.
                    if (www.assetBundle != null)
                    {
                        //获取测试TextAsset资源（资源名称字段使用路径最后一个部分名称的文件进行重命名的文件）
                        var assetName = FileUtils.GetAssetName(AssetServerUrl + VersionAssetbundleFile).Replace(".assetbundle", string.Empty);
                        var textAsset = www.assetBundle.LoadAsset(assetName) as TextAsset;
                        if (textAsset != null)
                        {
                            string[] versionStrings = FileUtils.GetVersionStrings(textAsset.text);
                            if (versionStrings.Length >= 2)
                            {
                                _serverApkVersion = versionStrings[0];
                                _serverAssetbundleVersion = versionStrings[1];

                                SimpleLogger.instance.Info("获取服务器版本文件成功：_serverApkVersion = " + _serverApkVersion + ",_serverAssetbundleVersion = " + _serverAssetbundleVersion);
                                // The raw downloaded bytes, not the parsed text, become the temp
                                // version file, so after promotion it can be loaded like the
                                // bundled one.
                                FileUtils.CreateFile(Application.persistentDataPath, VersionAssetbundleTempFile, www.bytes);

                                StartCoroutine(StartLoadAssetInit());
                                // Returning skips the fallthrough EnterGameCallback, because the
                                // update chain started above now owns that call.
                                return;
                            }
                        }
                    }
                    EnterGameCallback();
                },
                (realUrl, errorMsg) =>
                {  //下载失败回调
                    SimpleLogger.instance.Error("获取服务器版本文件失败，url：{0}，realUrl = ", realUrl);
                    // A failed server version check still lets the game start without updating.
                    EnterGameCallback();
                }, //下载失败回调
                null)); //下载进度回调

            yield return true;
        }

        /// <summary>
        /// 开始读取更新包需要的json文件
        /// </summary>
        /// <returns></returns>
        IEnumerator StartLoadAssetInit()
        {
            // Ordinal comparison goes character by character. For example, server "1.0.2" against
            // local "1.0.1" is positive because '2' orders after '1'. A null local version
            // compares lower than any non-null server string, so a failed local read also counts
            // as different.
            var assetbundleVersionCompare = string.Compare(_serverAssetbundleVersion, _localAssetbundleVersion, System.StringComparison.Ordinal);
            var apkVersionCompare = string.Compare(_serverApkVersion, _localApkVersion, System.StringComparison.Ordinal);
            SimpleLogger.instance.Info("_localAssetbundleVersion......" + _localAssetbundleVersion);
            SimpleLogger.instance.Info("_serverAssetbundleVersion......" + _serverAssetbundleVersion);

            // Only a positive APK result counts as newer, and this branch just logs; it starts no
            // download.
            if (apkVersionCompare >= NeedToDownload) //强制更新
            {
                SimpleLogger.instance.Info("更新apk......");
            }
            else
            {
                SimpleLogger.instance.Info("不用更新APK:" + apkVersionCompare);
                // Any difference triggers the bundle update, whether the server version orders
                // before or after the local one.
                if (assetbundleVersionCompare != VersionEqual)
                {
                    SimpleLogger.instance.Info("更新assetbundle资源......");
                    _isDownloadVersionFile = true;

                    // Both list loads start together. Only the server list's success path
                    // continues to UpdateAssetbundleList, which also reads the local dictionary
                    // filled by the first load.
                    StartCoroutine(DownloadLocalAssetbundleListFile());

                    StartCoroutine(DownloadServerAssetbundleListFile());
                }
                else
                {
                    SimpleLogger.instance.Info("不用更新：" + assetbundleVersionCompare);
                    EnterGameCallback();
                }
            }
            yield return true;
        }

        IEnumerator DownloadLocalAssetbundleListFile()
        {
            StartCoroutine(SimpleLoader.instance.Load( //文件下载
                AssetbundleListFile,
                (obj, www) =>
                { //下载资源地址
                    var textAsset = obj as TextAsset;
                    // If the local list asset is missing, this empty dictionary is stored, so
                    // every server entry later counts as new and gets downloaded.
                    var dic = new Dictionary<string, AssetbundleListData>();
                    if (textAsset != null)
                    {
                        string json = textAsset.text;
                        AssetbundleDataUtils.LoadAssetbundleDataFromString(json, out dic);
                    }
                    // Stored in the static shared with DriverUpdateUtils, which reads it when the
                    // download list is calculated.
                    DriverUpdateUtils.LocalAssetbundleListDictionary = dic;

                    SimpleLogger.instance.Info("获取本地AssetbundleList文件成功 = " + DriverUpdateUtils.LocalAssetbundleListDictionary.Count);

                },
                (msg) =>
                {
                    SimpleLogger.instance.Error("获取本地AssetbundleList文件失败，url：{0}", AssetbundleListFile);
                }, //下载失败回调
                null, //下载进度回调
                forceDownloadMode: true)); //forceDownloadMode，是否强制直接从服务器下载资源，若是则不会从编辑器AssetsBundles中读取

            yield return true;
        }

        IEnumerator DownloadServerAssetbundleListFile()
        {
            var url = AssetServerUrl + AssetbundleListFile;

            StartCoroutine(Downloader.instance.DownloadFile(
                url,
                false,
                (www) =>
                { //下载成功回调
                    if (www.assetBundle != null)
                    {
                        //获取测试TextAsset资源（资源名称字段使用路径最后一个部分名称的文件进行重命名的文件）
                        var assetName = FileUtils.GetAssetName(url).Replace(".assetbundle", string.Empty);
                        var textAsset = www.assetBundle.LoadAsset(assetName) as TextAsset;
                        if (textAsset != null)
                        {
                            string json = textAsset.ToString();
                            var dic = new Dictionary<string, AssetbundleListData>();

                            AssetbundleDataUtils.LoadAssetbundleDataFromString(json, out dic);

                            // Published in the shared static so CalculationAssetbundleList and the
                            // per-file updates can look up server entries.
                            DriverUpdateUtils.ServerAssetbundleListDictionary = dic;

                            SimpleLogger.instance.Info("获取服务器AssetbundleList文件成功 = " + DriverUpdateUtils.ServerAssetbundleListDictionary.Count);

                            // Saved as a temp file only after the JSON parsed, so an unreadable
                            // list is never committed.
                            FileUtils.CreateFile(Application.persistentDataPath, AssetbundleListTempFile, www.bytes);

                            StartCoroutine(UpdateAssetbundleList());
                            return;
                        }
                    }
                    // Reached when the bundle or its text asset is missing; clearing _updateOk
                    // stops EnterGameCallback from committing the temp version file written
                    // earlier.
                    _updateOk = false;
                    EnterGameCallback();
                },
                (realUrl, errorMsg) =>
                {  //下载失败回调
                    SimpleLogger.instance.Error("获取服务器版本文件失败，url：{0}，realUrl = ", realUrl);
                    _updateOk = false;
                    EnterGameCallback();
                }, //下载失败回调
                null)); //下载进度回调

            yield return true;
        }

        void EnterGameCallback()
        {
            //1，把temp文件删除，然后把temp文件，重命名成正常的文件（有文件更新失败时不提交，下次启动重新更新）
            string tempVersionPath = string.Format("{0}/{1}", Application.persistentDataPath, VersionAssetbundleTempFile);
            string tempAssetbundleList = string.Format("{0}/{1}", Application.persistentDataPath, AssetbundleListTempFile);

            // Deletes the old file before renaming, because the destination name is still taken;
            // if no temp file exists, the old file is left as it is.
            if (_isDownloadVersionFile && _updateOk)
            {
                string versionPath = string.Format("{0}/{1}", Application.persistentDataPath, VersionAssetbundleFile);

                if (FileUtils.IsFileExists(tempVersionPath))
                {
                    FileUtils.DeleteFile(versionPath);
                    FileUtils.RenameFile(tempVersionPath, versionPath);
                }
            }

            if (_isDownloadAssetbundleListFile && _updateOk)
            {
                string localAssetbundlePath = string.Format("{0}/{1}", Application.persistentDataPath, AssetbundleListFile);

                if (FileUtils.IsFileExists(tempAssetbundleList))
                {
                    FileUtils.DeleteFile(localAssetbundlePath);
                    FileUtils.RenameFile(tempAssetbundleList, localAssetbundlePath);
                }

            }

            //删除临时文件
            FileUtils.DeleteFile(tempVersionPath);
            // After a successful rename the temp paths are already gone; otherwise this discards
            // temp files that were not committed.
            FileUtils.DeleteFile(tempAssetbundleList);

            if (_callback != null)
            {
                _callback();
            }
        }

        IEnumerator UpdateAssetbundleList()
        {
            SimpleLogger.instance.Info("UpdateAssetbundleList......");
            var updateTotalByteSize = 0; //需要下载的总大小，单位字节
            var needToUpdateAssetbundleFileList = new List<AssetbundleListData>();
            // Fills the list and total size from the shared Local and Server dictionaries, so both
            // downloads must have set them before this runs.
            DriverUpdateUtils.CalculationAssetbundleList(ref needToUpdateAssetbundleFileList, ref updateTotalByteSize);

            SimpleLogger.instance.Info("updateTotalByteSize:" + updateTotalByteSize);

            // Waits for the whole per-file loop before this coroutine ends.
            yield return StartCoroutine(
                UpdateEveryAssetbundleFile(needToUpdateAssetbundleFileList, updateTotalByteSize)
                );
        }

        /// <summary>
        /// 更新文件夹下全部文件
        /// </summary>
        /// <param name="filePathList"></param>
        /// <param name="updateTotalByteSize"></param>
        /// <returns></returns>
        IEnumerator UpdateEveryAssetbundleFile(IList<AssetbundleListData> filePathList, int updateTotalByteSize)
        {

            // With nothing to download, the game is entered at once and
            // _isDownloadAssetbundleListFile stays false, so only the temp version file may be
            // committed.
            if (filePathList.Count == 0 || updateTotalByteSize == 0)
            {
                EnterGameCallback();
            }
            else
            {
                _isDownloadAssetbundleListFile = true;
            }

            var updateByteSize = 0; //当前更新完成的资源大小，单位字节
            var singleFileUpdateProgress = 0f; //单个文件更新进度

            System.Action onUpdateProgressAction = () =>
            {
            };

            // Each UpdateFile is awaited before i advances. Inside these callbacks, i therefore
            // still indexes the current file, and the i == Count - 1 checks fire only for the last
            // one.
            for (int i = 0; i < filePathList.Count; i++)
            {
                var data = filePathList[i];
                var fileByteSize = data.ByteSize;

                System.Action<WWW> onCompleteHandle = (www) =>
                {
                    float serverFileByteSize = www.bytes.Length;
                    // A size mismatch is only logged; the progress total still advances by the
                    // size listed in the server list.
                    if (fileByteSize != serverFileByteSize)
                    {
                        SimpleLogger.instance.Warning("下载的文件与版本信息中的文件大小不一致：filePath：{0}，下载大小：{1}，版本信息中的大小：{2}",
                            data.FilePath, serverFileByteSize, fileByteSize);
                    }

                    updateByteSize += fileByteSize;
                    singleFileUpdateProgress = updateByteSize / updateTotalByteSize;

                    //通知更新进度
                    onUpdateProgressAction();

                    if (i == (filePathList.Count - 1))
                    {
                        EnterGameCallback();
                    }
                };

                System.Action<string, string> onErrorHandle = (realUrl, errorMsg) =>
                {
                    // One failed file marks the whole update as not ok, but the loop keeps
                    // downloading the remaining files.
                    _updateOk = false;
                    _updateError += string.Format("\n{0}:{1}", errorMsg, realUrl);
                    if (i == (filePathList.Count - 1)) EnterGameCallback(); // a failed last file also ends the update
                };

                System.Action<float> onProgressHandle = (curFileProgress) =>
                {
                    // Adds the current file's partial bytes to the finished ones. For example, 300
                    // done, a 200-byte file at 0.5 and a total of 1000 give 400, which is 0.4 on
                    // the slider.
                    float currentUpdateByteSize = updateByteSize + fileByteSize * curFileProgress;
                    singleFileUpdateProgress = currentUpdateByteSize / updateTotalByteSize;

                    onUpdateProgressAction();

                    StartLoadView.Instance.UpdateSlider(singleFileUpdateProgress);
                    StartLoadView.Instance.UpdateDownloadSize((int)currentUpdateByteSize, updateTotalByteSize);
                };

                yield return StartCoroutine(
                    UpdateFile(data.FilePath, onCompleteHandle, onErrorHandle, onProgressHandle)
                    );
            }
        }

        /// <summary>更新文件</summary>
        IEnumerator UpdateFile(
        string filePath,
        System.Action<WWW> onDownloadCompleteAction,
        System.Action<string, string> onDownloadFailedAction,
        System.Action<float> onDownloadProgressAction)
        {
            int tryCount = 0;
            bool isFinish = false;

            /* 日志用 */
            string downloadUrl = string.Empty;
            string errorDownloadMsg = string.Empty;
            Debug.Log("UpdateFile Application.persistentDataPath:" + Application.persistentDataPath);
            // List entries whose path resolves outside persistentDataPath are rejected before any
            // request is made; the failure callback gets the raw path and the message.
            if (!IsInsideFolder(Application.persistentDataPath, filePath))
            {
                string error = string.Format("更新文件路径不在本地目录内，filePath：{0}", filePath);
                SimpleLogger.instance.Error(error);
                if (onDownloadFailedAction != null)
                {
                    onDownloadFailedAction(filePath, error);
                }
                yield break;
            }
            while (tryCount <= RetryCount)
            {
                string url = string.Format("{0}/{1}", AssetServerUrl, filePath);
                SimpleLogger.instance.Info("Download Sever Assetbundle url is = " + url);
                // Waits for the whole Downloader call, including its own retries, before checking
                // isFinish.
                yield return CoroutineMgr.instance
                    .StartCoroutine(Downloader.instance.DownloadFile(
                        url,
                        false,
                        (www) =>
                        {
                            var fileNameWithoutSuffix = FileUtils.GetAssetName(filePath).Replace(".assetbundle", string.Empty);
                            // Only a successful write counts. A failed write leaves isFinish
                            // false, so the loop downloads the file again.
                            if (FileUtils.CreateFile(Application.persistentDataPath + "/" + filePath, www.bytes))
                            {
                                SimpleLogger.instance.Info("下载文件（" + fileNameWithoutSuffix + "）成功，路径为：" + Application.persistentDataPath + "/" + filePath);

                                // Updates the in-memory local list entry to the server version as
                                // soon as the file is written.
                                DriverUpdateUtils.MakeAssetbundleListUpdate(filePath);

                                if (onDownloadCompleteAction != null)
                                {
                                    onDownloadCompleteAction(www);
                                }
                                isFinish = true;
                            }
                            else
                            {
                                string error = string.Format("【第{0}次尝试】更新文件(已下载、已校验版本)写入到本地失败，url：{1}", tryCount + 1, www.url);
                                SimpleLogger.instance.Error(error);
                                downloadUrl = www.url;
                                errorDownloadMsg = error;
                            }
                        },
                        (realUrl, errorMsg) =>
                        {
                            // Downloader raises this only after its own final attempt, so each
                            // pass through the outer loop logs at most one failure.
                            SimpleLogger.instance.Error("【第{0}次尝试】下载文件失败，url：{1}，错误信息：{2}", tryCount + 1, realUrl, errorMsg);
                            downloadUrl = realUrl;
                            errorDownloadMsg = errorMsg;
                        },
                        (progress) =>
                        {
                            if (onDownloadProgressAction != null)
                            {
                                onDownloadProgressAction(progress);
                            }
                        }));

                if (isFinish) { break; }
                tryCount++;
            }

            // After all attempts fail, the caller receives the URL and message from the last
            // failing attempt.
            if (!isFinish && (onDownloadFailedAction != null))
            {
                onDownloadFailedAction(downloadUrl, errorDownloadMsg);
            }

            yield return true;
        }

        /// <summary>
        /// GetFullPath resolves "../" segments before the prefix test, so "../other" fails it.
        /// Appending a separator to the base keeps a sibling such as "/data/apple/x" from matching
        /// the base "/data/app". Any exception during resolution yields false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string relativePath)
        {
            try
            {
                string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(baseFolder + "/" + relativePath);
                return fullPath.StartsWith(basePath, System.StringComparison.Ordinal);
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
