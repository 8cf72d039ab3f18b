/*
 * Starts Downloader's DownloadFile coroutine on CoroutineMgr's runner, passing the caller's
 * success and failure callbacks; a shared static Instance is provided.
 */
using System;
using UnityEngine;
using Zero.TelnoLio.Base;
using Plugins.Utils;

namespace Zero.TelnoLio.Utils {
	public class HttpRequest {
		/// <summary>
		/// 根据path请求数据
		/// </summary>
		/// <param name="path"></param>
		/// <param name="onDownloaded">请求成功返回句柄,返回的是WWW类型数据</param>
		/// <param name="onDownloadFailed">失败返回句柄 </param>
		public void RequestByUrl(string path, Action<WWW> onDownloaded, Action<string, string> onDownloadFailed) {
			// Returns at once; the callbacks run later from the coroutine.
			CoroutineMgr.instance.StartCoroutine(
				Downloader.instance.DownloadFile(path, false, onDownloaded,
					onDownloadFailed));
		}

		public static HttpRequest Instance = new HttpRequest();
	}
}
