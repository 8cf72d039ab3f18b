/*
 * Tracks one map load through AssetMgr. On success, MapCallback stores the loaded asset and runs
 * TotalOK, which instantiates it, static-batches it and calls the callback. On failure, ErrorLoad
 * cancels the load and calls the same callback, so callers check Done or gameObject to tell
 * success from failure. Dispose cancels a pending load, and UnInstal then destroys the instance
 * and drops its references.
 */
using UnityEngine;
using Assets.Scripts.Zero.Base.LoadManager;
using Zero.TelnoLio.Base;

namespace Zero.Game.Map
{
    public class MapItem
    {
        public MapItem(string mapPath, System.Action callback)
        {
            _mapPath = mapPath;
            _callback = callback;
            _done = false;
            _mapOK = false;
            _loading = true;
        }

        private GameObject _map;
        private UnityEngine.Object _mapAsset;
        private string _mapPath;
        private System.Action _callback;
        private bool _loading;
        private bool _done;
        private bool _mapOK;

        #region Call Back
        public void MapCallback(AssetLoader loader)
        {
            if (loader.MainAsset == null)
            {
                ErrorLoad();
                return;
            }

            _mapOK = true;
            _mapAsset = loader.MainAsset;
            // A repeated callback replaces any earlier instance.
            if (_map != null)
            {
                GameObject.Destroy(_map);
            }
            _map = null;
            TotalOK();
        }

        public void LightMapCallback(AssetLoader loader, int idx)
        {

        }

        public void MapDataCallback(AssetLoader loader)
        {
            
        }
        #endregion
        private void TotalOK()
        {
            if (!_mapOK)
                return;
            _loading = false;
            
            _map = GameObject.Instantiate(_mapAsset) as GameObject;

            _done = true;

            // When the map has both "FBX" and "Colider" children, only FBX is batched and both are
            // marked static; otherwise the whole map is batched as one.
            bool splited = false;
            //刚性静态Batch处理，采用物理和渲染分开
            Transform fbx = _map.transform.FindChild("FBX");
            Transform collider = _map.transform.FindChild("Colider");
            if (fbx != null && collider != null)
            {
                splited = true;
            }
            if (!splited)
            {
                _map.isStatic = true;
                StaticBatchingUtility.Combine(_map);
            }
            else
            {
                fbx.gameObject.isStatic = true;
                collider.gameObject.isStatic = true;
                StaticBatchingUtility.Combine(fbx.gameObject);
            }
          

            //回调
            if (_callback != null)
            {
                _callback();
            }
        }

        private void ErrorLoad()
        {
            // Only the first failure while loading is handled. Cancel clears _loading, so later
            // calls return at once.
            if (!_loading)
                return;
            Cancel();
            if (_callback != null)
            {
                _callback();
            }
        }

        public void Cancel()
        {
            if (_loading)
            {
                // Uses mapPath, so it must run before UnInstal sets the path to null, as Dispose
                // does.
                AssetMgr.CancelLoad<MapItem>(mapPath, MapCallback);
                _loading = false;
            }

        }

        public void UnInstal()
        {
            _mapPath = null;
            _callback = null;
            if (_mapAsset != null)
            {
                _mapAsset = null;
            }
            if (_map != null)
            {
                GameObject.Destroy(_map);
            }
            _map = null;
            _done = false;
        }

        public void Dispose()
        {
            this.Cancel();
            this.UnInstal();
        }

        public string mapPath { get { return _mapPath; } }
        public System.Action callback { get { return _callback; } }
        public GameObject gameObject { get { return _map; } }
        public bool Done { get { return _done; } }
    }
}
