/*
 * Loads and owns the visible content of one BaseModel: a model prefab and a UI prefab, both
 * requested through AssetMgr. StartLoad first disposes whatever was there, then requests both
 * assets. Each completion callback stores its asset and calls TotalOK, which continues only once
 * both have arrived while a load is still in progress. TotalOK instantiates the model under the
 * owner's "One" child at the current Scale, places the UI above it, marks Done, applies the
 * owner's layer again and fires the one-shot callback. A missing path or a failed asset calls
 * LogicStay on the owner, and SetModel installs a ready-made object without loading.
 */
using System;
using Assets.Scripts.Zero.Base.LoadManager;
using Assets.Scripts.Zero.Game.Role;
using UnityEngine;
using Zero.TelnoLio.Base;

namespace Zero.Game.Role
{
    public class ModelCtrl
    {
        private BaseModel _br;
        public ModelCtrl(BaseModel br)
        {
            _br = br;
            _done = false;
        }
        private bool _loading, _done;
        /// <summary>
        /// Multiplies modelOrgScale, which is one, so content appears at 1.5 unless Scale is
        /// changed.
        /// </summary>
        private float _scale = 1.5f;

        private string _modelPath;
        private bool _modelOK;
        private UnityEngine.Object _modelItem;
        private string _uiPath;
        private bool _uiOK;
        private UnityEngine.Object _uiItem;

        Action<ulong> _modelCallBack;

        private GameObject _body, _model, _ui;

        private Vector3 modelOrgScale = Vector3.one;

        public float Scale
        {
            get { return _scale; }
            set
            {
                _scale = value;
                // Before Done, only the field changes, and TotalOK or SetModel applies it when
                // content arrives.
                if (_done)
                { 
                    _model.transform.localScale = modelOrgScale* _scale;
                    _br.OnFinishLoad();
                }
            }
        }

        public bool Done
        {
            get { return _done; }
        }

        public GameObject Body
        {
            get
            {
                // The lookup is cached after the first read. It needs a loaded model with a child
                // named "body", otherwise reading .gameObject throws.
                if (_body == null)
                    _body = _model.transform.Find("body").gameObject;
                return _body;
            }
            set
            {
                _body = value;
            }
        }

        public GameObject GetModel()
        {
            return _model;
        }

        public GameObject GetUI()
        {
            return _ui;
        }

        public void SetModel(GameObject model)
        {
            // Earlier content and pending loads are dropped first. Both flags are then set so the
            // object counts as fully loaded, with no UI object.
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

        public void SetTexture(int texIndex)
        {
            Renderer rend = Body.GetComponent<Renderer>();
            // Sets the integer shader property "_FaceIdx" on the body renderer's material.
            rend.material.SetInt("_FaceIdx", texIndex);
        }

        public void StartLoad(ModelData modelData)
        {
            Dispose();
            // modelData must not be null, since its fields are read before any check.
            _modelPath = modelData.ModelPath;
            _uiPath = modelData.UIPath;
            _modelCallBack =modelData.ModelCallBack;
            if (_br != null && _modelPath != null && _uiPath != null)
            {
                _modelOK = false; _uiOK = false;
                _loading = true;
                // Both requests go out together and may complete in either order.
                AssetMgr.AddLoad<GameObject>(_modelPath, ModelOK);
                AssetMgr.AddLoad<GameObject>(_uiPath, UIOK);
            }
            else
            {
                Logger.Warning("Model配置信息不足，无法加载");
                _br.LogicStay();
            }
        }

        private void ModelOK(AssetLoader assetLoader)
        {
            if (assetLoader.MainAsset != null)
            {
                _modelItem = assetLoader.MainAsset;
                // Any earlier instance is destroyed so only the one built in TotalOK remains.
                if (_model != null)
                    UnityEngine.Object.DestroyImmediate(_model);
                _model = null;
                _modelOK = true;
                TotalOK();
            }
            else
            {
                Logger.Error("加载 {0}:Model失败", _br.ObName);
                _br.LogicStay();
            }
        }
        private void UIOK(AssetLoader assetLoader)
        {
            if (assetLoader.MainAsset != null)
            {
                _uiItem = assetLoader.MainAsset;
                if (_ui != null)
                    UnityEngine.Object.DestroyImmediate(_ui);
                _ui = null;
                _uiOK = true;
                TotalOK();
            }
            else
            {
                Logger.Error("加载 {0}:mature失败", _br.ObName);
                _br.LogicStay();
            }
        }
        private void TotalOK()
        {
            // If the model arrives first, _uiOK is still false and this returns. When the UI
            // arrives, all flags are true and it continues. After Cancel, _loading is false, so a
            // late callback does nothing.
            if (!_loading || !_modelOK || !_uiOK)
                return;
            _loading = false;
            if (_model)
                UnityEngine.Object.DestroyImmediate(_model);
            if (_ui)
                UnityEngine.Object.DestroyImmediate(_ui);

            // Builds a new instance from the loaded asset, and the cast gives null if the asset is
            // not a GameObject.
            _model = UnityEngine.Object.Instantiate(_modelItem) as GameObject;
            _model.transform.parent = _br.oneGameObject.transform;
            _model.transform.localPosition = Vector3.zero;
            _model.transform.localScale = modelOrgScale * _scale;
            _model.transform.localRotation = Quaternion.identity;

            _ui = UnityEngine.Object.Instantiate(_uiItem) as GameObject;
            _ui.transform.SetParent (_model.transform);
            // The UI sits 1.25 units above the model origin in the model's local space and is
            // shrunk in x and y. A 100-unit-wide canvas becomes 1 unit wide, or 1.5 in world terms
            // at the default Scale.
            _ui.transform.localPosition = new Vector3(0, 1.25f, 0);
            _ui.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            _ui.transform.localRotation = Quaternion.identity;

            if (_br != null)
            {
                _done = true;
                _br.OnFinishLoad();
                if (_modelCallBack != null)
                {
                    _modelCallBack(_br.UID);
                    // Cleared so the callback fires at most once per StartLoad.
                    _modelCallBack = null;
                }
            }
            else
            {
                Logger.Error("ModelCtrl 没有 Render");
            }
        }

        public void Cancel()
        {
            // Pending AssetMgr callbacks are withdrawn only while a load is in progress.
            if (_loading)
            {
                AssetMgr.CancelLoad<GameObject>(_modelPath, ModelOK);
                AssetMgr.CancelLoad<GameObject>(_uiPath, UIOK);
            }
            _loading = false;
        }

        private void UnInstal()
        {
            if (_modelItem != null)
            {
                // Only the reference to the loaded asset is dropped. The instances are destroyed
                // below.
                _modelItem = null;
            }
            if (_model != null)
                UnityEngine.Object.DestroyImmediate(_model);
            if (_ui != null)
                UnityEngine.Object.DestroyImmediate(_ui);
            _model = null;
            _ui = null;
            _done = false;
        }

        public void Update(float elapsedTime)
        {

        }

        public void Dispose()
        {
            // Called at the start of StartLoad and SetModel, so each new load fully replaces the
            // previous content.
            Cancel();
            UnInstal();
        }
    } 
}
