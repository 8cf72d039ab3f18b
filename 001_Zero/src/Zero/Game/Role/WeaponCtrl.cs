/*
 * Loads two prefabs for a BaseModel through AssetMgr, a model and a UI piece, and only after both
 * arrive instantiates the model under the owner's oneGameObject and the UI under the model. The
 * flags _loading, _modelOK and _uiOK gate TotalOK so completion happens once per load. Completion
 * sets Done, calls the owner's OnFinishLoad, then fires the ModelData callback with the owner's
 * UID. Missing paths or failed assets are reported through the owner's LogicStay(true). StartLoad
 * and SetModel both call Dispose first, cancelling pending requests and destroying earlier
 * instances.
 */
using System;
using Assets.Scripts.Zero.Base.LoadManager;
using Assets.Scripts.Zero.Game.Role;
using UnityEngine;
using Zero.TelnoLio.Base;
using Logger = Zero.TelnoLio.Base.Logger;
using Object = UnityEngine.Object;

namespace Zero.Game.Role {
	/// <summary>
	/// 角色加载
	/// </summary>
	public class WeaponCtrl {
		private readonly BaseModel _br;
		private bool _loading;
		private bool _done;
		private string _modelPath;
		private bool _modelOK;
		private Object _modelItem;
		private string _uiPath;
		private bool _uiOK;
		private Object _uiItem;

		private Action<ulong> _modelCallBack;

		private GameObject _model;
		private GameObject _ui;

		/// <summary>
		/// Applied local scale is modelOrgScale * _scale, so a Scale of 1.5 gives (1.5, 1.5, 1.5).
		/// </summary>
		private float _scale = 1;
		private Vector3 modelOrgScale = Vector3.one;
		
		public WeaponCtrl(BaseModel br) {
			_br = br;
			_done = false;
		}

		public float Scale {
			get { return _scale; }
			// Before loading completes the value is only stored and used at instantiation;
			// afterwards it is applied at once and the owner's OnFinishLoad runs again.
			set {
				_scale = value;
				if (_done) {
					_model.transform.localScale = modelOrgScale * _scale;
					_br.OnFinishLoad();
				}
			}
		}

		public bool Done {
			get { return _done; }
		}

		/// <summary>
		/// 获取模型GameObject
		/// </summary>
		/// <returns>模型GameObject</returns>
		public GameObject GetModel() {
			return _model;
		}

		/// <summary>
		/// Adopts a supplied object as the instance with no UI piece; both ready flags are set so
		/// Done reads true without any asset request.
		/// </summary>
		public void SetModel(GameObject model) {
			Dispose();
			_model = model;
			_done = true;
			_loading = false;
			_modelOK = true;
			_uiOK = true;
			_model.transform.parent = _br.oneGameObject.transform;
			_model.transform.localPosition = Vector3.zero;
			_model.transform.localScale = modelOrgScale * _scale;
			_model.transform.localRotation = Quaternion.identity;
		}

		public GameObject GetUI() {
			return _ui;
		}

		/// <summary>
		/// 开始加载
		/// </summary>
		public void StartLoad(ModelData modelData) {
			Dispose();
			_modelPath = modelData.ModelPath;
			_uiPath = modelData.UIPath;
			_modelCallBack = modelData.ModelCallBack;
			// Both paths are required; if either is null, nothing is requested and the owner is
			// told of a load error.
			if (_br != null && _modelPath != null && _uiPath != null) {
				_modelOK = false;
				_uiOK = false;

				_loading = true;

				// The two requests complete independently and in either order; TotalOK waits for
				// both.
				AssetMgr.AddLoad<GameObject>(_modelPath, ModelOK);
				AssetMgr.AddLoad<GameObject>(_uiPath, UIOK);
			} else {
				Logger.Warning("Model配置信息不足，无法加载");
				_br.LogicStay(true);
			}
		}

		/// <summary>
		/// Keeps only the loaded prefab; the instance is built in TotalOK. Any older instance is
		/// destroyed first.
		/// </summary>
		private void ModelOK(AssetLoader assetLoader) {
			if (assetLoader.MainAsset != null) {
				_modelItem = assetLoader.MainAsset;
				if (_model != null) {
					UnityEngine.Object.DestroyImmediate(_model);
				}
				_model = null;
				_modelOK = true;
				TotalOK();
			} else {
				Logger.Error("加载 {0}:Model失败", _br.ObName);
				_br.LogicStay(true);
			}
		}

		private void UIOK(AssetLoader assetLoader) {
			if (assetLoader.MainAsset != null) {
				_uiItem = assetLoader.MainAsset;
				if (_ui != null) {
					UnityEngine.Object.DestroyImmediate(_ui);
				}
				_ui = null;
				_uiOK = true;
				TotalOK();
			} else {
				Logger.Error("加载 {0}:mature失败", _br.ObName);
				_br.LogicStay(true);
			}
		}

		private void TotalOK() {
			// Returns while either half is outstanding, or when Cancel has cleared _loading, so a
			// late callback does nothing.
			if (_loading == false || (_modelOK == false || _uiOK == false)) {
				return;
			}

			_loading = false;


			if (_model) {
				UnityEngine.Object.DestroyImmediate(_model);
			}

			//实例化模型
			_model = Object.Instantiate(_modelItem) as GameObject;
			_model.transform.parent = _br.oneGameObject.transform;
			_model.transform.localPosition = Vector3.zero;
			_model.transform.localScale = modelOrgScale * _scale;
			_model.transform.localRotation = Quaternion.identity;

			_ui = Object.Instantiate(_uiItem) as GameObject;
			_ui.transform.SetParent(_model.transform);
			// The UI is set slightly below the model origin and shrunk to 1/100 in X and Y, with Z
			// kept.
			_ui.transform.localPosition = new Vector3(0, -0.05f, 0);
			_ui.transform.localScale = new Vector3(0.01f, 0.01f, 1);
			_ui.transform.localRotation = Quaternion.identity;


			if (_br != null) {
				_done = true;
				_br.OnFinishLoad();
				// The callback is cleared after one call, so later loads need new ModelData to
				// supply another.
				if (_modelCallBack != null) {
					_modelCallBack(_br.UID);
					_modelCallBack = null;
				}
			} else {
				Logger.Error("WeaponCtrl 没有 Render");
			}
		}

		/// <summary>
		/// Unregisters both callbacks only while a load is in flight; _loading is cleared in every
		/// case.
		/// </summary>
		public void Cancel() {
			if (_loading) {
				AssetMgr.CancelLoad<GameObject>(_modelPath, ModelOK);
				AssetMgr.CancelLoad<GameObject>(_uiPath, UIOK);
			}

			_loading = false;
		}

		/// <summary>
		/// 卸载
		/// </summary>
		private void UnInstal() {
			if (_modelItem != null) {
				_modelItem = null;
			}

			if (_model != null) {
				UnityEngine.Object.DestroyImmediate(_model);
			}

			if (_ui != null) {
				UnityEngine.Object.DestroyImmediate(_ui);
			}

			_model = null;
			_ui = null;

			_done = false;
		}

		public void Update(float elapsedTime) {
			UpdateState();
		}

		/// <summary>
		/// Cancelling first keeps a pending callback from arriving after the instances have been
		/// cleared.
		/// </summary>
		public void Dispose() {
			Cancel();
			UnInstal();
		}

		/// <summary>
		/// 更新状态
		/// </summary>
		private void UpdateState() {
			if (Done) {
			}
		}
	}
}
