/*
 * Controls a loading screen held in one GameObject. Init keeps that object across scene loads,
 * runs the static callback, and looks up the version label, progress label, slider and slider
 * label by child path. The API methods then update those widgets. UpdateDownloadSize,
 * SetVersionText and SetParent need Init to have run with a real object, while the slider setters
 * skip missing components.
 */
namespace Assets.Plugins.Scripts.Zero.View{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using Assets.Plugins.Scripts.Zero.Utils;

	public class StartLoadView {
		private static Action _callback;
		private GameObject _viewGo;

		private WWW _www;

		private Text _versionLabel;
		private Text _progressLabel;
		private Text _sliderLabel;
		private Slider _progressSlider;

		public static readonly StartLoadView Instance = new StartLoadView();
		public void Init(GameObject viewGo) {
			if (viewGo == null) {
				return;
			}
			_viewGo = viewGo;

			// Keeps the screen alive through scene changes until Dispose destroys it.
			UnityEngine.Object.DontDestroyOnLoad(_viewGo);

			LoadFinish();
		}

		void LoadFinish() {
			if (_callback != null) {
				_callback();
			}
			InitViewElement();
		}

		void InitViewElement() {
			// transform.Find returns null for a missing child path, so a missing child makes the
			// .gameObject access throw here.
			_versionLabel = _viewGo.transform.Find("TextVersion").gameObject.GetComponent<UnityEngine.UI.Text>();
			_progressLabel = _viewGo.transform.Find("TextProgress").gameObject.GetComponent<UnityEngine.UI.Text>();
			_sliderLabel = _viewGo.transform.Find("SldLoading/Text").gameObject.GetComponent<UnityEngine.UI.Text>();
			_progressSlider = _viewGo.transform.Find("SldLoading").gameObject.GetComponent<UnityEngine.UI.Slider>();
			_progressLabel.text = "正在加载......";
		}

		#region API

		public void UpdateDownloadSize(int downloadedSize, int totalDownloadSize) {
			// Both sizes zero shows the generic loading text instead of "0B / 0B".
			if (downloadedSize == 0 && totalDownloadSize == 0) {
				_progressLabel.text = "正在加载......";
			}
			else {
				_progressLabel.text = string.Format("已下载: {0} / {1}", GetBytesDes(downloadedSize), GetBytesDes(totalDownloadSize));
			}
		}

		public void SetVersionText(string text) {
			_versionLabel.text = text;
		}

		public void SetSliderText(string text) {
			if (_sliderLabel != null) {
				_sliderLabel.text = text;
			}
		}

		public void UpdateSlider(float progress) {
			if (_progressSlider != null) {
				_progressSlider.value = progress;
			}
		}

		/// <summary>
		/// Resets local position, rotation and scale so the view sits at the parent's origin at
		/// unit size.
		/// </summary>
		public void SetParent(Transform transform) {
			_viewGo.transform.SetParent(transform);
			_viewGo.transform.localPosition = Vector3.zero;
			_viewGo.transform.localEulerAngles = Vector3.zero;
			_viewGo.transform.localScale = Vector3.one;
		}

		public void Dispose() {
			if (null != _viewGo) {
				UnityEngine.Object.Destroy(_viewGo);
				_viewGo = null;
			}
		}
		#endregion API

		/// <summary>
		/// Uses integer division below 1 MB, so 1536 gives "1KB". Above that, megabytes are
		/// truncated to two decimals: 1572864 gives 1.5 and prints "1.5MB".
		/// </summary>
		string GetBytesDes(int bytes) {
			if (bytes < 1024) {
				return bytes + "B";
			}
			if (bytes / 1024 < 1024) {
				return (bytes / 1024) + "KB";
			}
			float mb = (float)bytes / 1024 / 1024;
			return (int)(mb * 100) / 100f + "MB";
		}

	}
}
