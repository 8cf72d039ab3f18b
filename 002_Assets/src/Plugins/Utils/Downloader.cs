/*
 * Downloads a URL with UnityEngine.WWW inside a coroutine, polling every frame, reporting progress
 * and trying up to MAX_RETRYTIME times. On success it hands the live WWW to onDownloaded, then
 * unloads any asset bundle and disposes the request, so callbacks must read bytes or bundles
 * before returning. onDownloadFailed is raised once, after the final attempt fails. The single
 * instance is reached through the instance property.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Plugins.Utils
{
    /// <summary>
    /// 资源下载器
    /// </summary>
    public class Downloader
    {
        /// <summary>
        /// Seconds a request may sit at zero progress; once any progress is reported, no timeout
        /// applies.
        /// </summary>
        public float timeOutLimit = 3.0f;


        private Downloader() { }

        private static readonly Downloader _instance = new Downloader();
        private static int MAX_RETRYTIME = 3;
        private static DateTime _startDT = new DateTime(1970, 1, 1);

        public static Downloader instance
        {
            get { return _instance; }
        }

        public IEnumerator DownloadFile(
            string url,
            bool isAppendRandomVer,
            Action<WWW> onDownloaded,
            Action<string, string> onDownloadFailed,
            Action<float> onDownloadProgress = null)
        {
            int retryTime = 0; //记录尝试下载次数

            while (retryTime < MAX_RETRYTIME)
            {
                string realUrl = Uri.EscapeUriString(url);
                if (isAppendRandomVer)
                {
                    // Escaping happens before this query is appended. The query joins milliseconds
                    // since 1970 with a random number between 100000 and 999999, both without
                    // decimals, so each attempt's URL differs.
                    realUrl += string.Format("?v={0:F0}{1:F0}",
                        GenTotalMilliseconds(),
                        UnityEngine.Random.Range(100000f, 999999f));
                }

                SimpleLogger.instance.Info("第{0}次下载: 开始下载文件，实际请求的完整url：{1}", retryTime + 1, realUrl);
                WWW www = new WWW(realUrl);
                bool isDownloadSuc = false;
                float downloadStartTime = Time.realtimeSinceStartup;
                while (true)
                {
                    if (www.isDone)
                    {
                        if (onDownloadProgress != null)
                        {
                            onDownloadProgress(1f);
                        }

                        // A request that finishes with an error counts as a failure.
                        isDownloadSuc = www.error == null;
                        break;
                    }

                    if (onDownloadProgress != null)
                    {
                        onDownloadProgress(www.progress);
                    }

                    if (www.error != null)
                    {
                        break;
                    }

                    // Only a request that has made no progress can time out; the attempt then
                    // fails like an error.
                    if (www.progress == 0 && ((Time.realtimeSinceStartup - downloadStartTime) >= timeOutLimit))
                    {
                        SimpleLogger.instance.Error("第{0}次下载: 下载文件超时，url：{1}", retryTime + 1, realUrl);
                        break;
                    }

                    yield return null;
                }

                if (isDownloadSuc)
                {
					SimpleLogger.instance.Info("第{0}次下载: 下载文件成功，url：{1}", retryTime + 1, realUrl);
					
                    if (onDownloaded != null)
                    {
                        onDownloaded(www);
                    }

                    // Unload(false) drops the bundle but keeps any assets already loaded from it.
                    if (null != www.assetBundle)
                    {
                        www.assetBundle.Unload(false);
                    }

                    www.Dispose();

                    break;
                }
                else
                {
                    SimpleLogger.instance.Error("第{0}次下载: 下载文件失败，url：{1}，错误信息：{2}",
                        retryTime + 1, realUrl, www.error);
					if (retryTime >= MAX_RETRYTIME - 1 && onDownloadFailed != null)
					{
						onDownloadFailed(realUrl, www.error);
					}

                    if (null != www.assetBundle)
                    {
                        www.assetBundle.Unload(false);
                    }

                    www.Dispose();

                    retryTime++;
                }
            }
            yield return true;
        }

        static private double GenTotalMilliseconds()
        {
            // Measured from local time rather than UTC.
            TimeSpan ts = DateTime.Now.Subtract(_startDT);
            return ts.TotalMilliseconds;
        }
    }
}
