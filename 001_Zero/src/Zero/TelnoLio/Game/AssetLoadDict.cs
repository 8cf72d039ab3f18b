/*
 * Loads one list prefab through AssetMgr and indexes each non-null object in its AssetList
 * component by object name, so assets can be fetched by key once the handler has reported. Load
 * first releases everything from an earlier list, then holds the handler and parameter until
 * OnResListLoaded runs. The handler gets true whenever the prefab loaded, even if some entries
 * were null. DestroyAsset unloads one entry and Destroy unloads them all.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Zero.Base.LoadManager;
using Plugins.Components;
using UnityEngine;
using Zero.TelnoLio.Base;
using Logger = Zero.TelnoLio.Base.Logger;

namespace Zero.TelnoLio.Game
{
    public class AssetLoadDict
    {
        /// <summary>
        /// param is the object given to Load, handed back unchanged.
        /// </summary>
        public delegate void LoadHandle(bool result, object param);

        private LoadHandle _onLoadHandle;
        private bool _needDependKeep;
        private string _assetListFilePath = string.Empty;
        private AssetBundle _ab;
        // 原始资源
        private readonly Dictionary<string, UnityEngine.Object> _assetDict = new Dictionary<string, UnityEngine.Object>();

        private object _param;

        public void Load(string assetListFilePath, LoadHandle onLoadHandle, bool needDependKeep = false, object param = null)
        {
            // One instance holds one list at a time; assets handed out from the old list are
            // unloaded here too.
            Destroy();
            _assetListFilePath = assetListFilePath;
            _onLoadHandle = onLoadHandle;
            _needDependKeep = needDependKeep;
            _param = param;
            // The list is requested as a GameObject, and OnResListLoaded receives the finished
            // loader.
            AssetMgr.AddLoad<GameObject>(assetListFilePath, OnResListLoaded, true, true, null);
        }

        public UnityEngine.Object GetAsset(string key)
        {
            UnityEngine.Object res = null;
            _assetDict.TryGetValue(key, out res);
            return res;
        }

        /// <summary>
        /// Returns null both for a missing key and for an object that is not a T, e.g. a TextAsset
        /// asked for as a Shader.
        /// </summary>
        public T GetAsset<T>(string key) where T : class
        {
            T res = null;
            UnityEngine.Object val = null;
            if (_assetDict.TryGetValue(key, out val))
            {
                res = val as T;
            }
            return res;
        }

        public void DestroyAsset(string key)
        {
            UnityEngine.Object val = null;
            // A missing key is a no-op; the object is unloaded through Resources.UnloadAsset
            // before its entry is dropped.
            if (_assetDict.TryGetValue(key, out val))
            {
                Resources.UnloadAsset(val);
            }
            _assetDict.Remove(key);
        }

        public void Destroy()
        {
            foreach (var item in _assetDict)
            {
                Resources.UnloadAsset(item.Value);
            }
            _assetDict.Clear();

            if (_ab != null)
            {
                _ab.Unload(true);
                _ab = null;
                _needDependKeep = false;
            }
        }

        private void OnResListLoaded(AssetLoader loader)
        {
            var result = false;
            // A null MainAsset means the list failed to load; the dictionary stays empty and the
            // handler gets false.
            if (loader.MainAsset != null)
            {
                result = true;
                var listGo = loader.MainAsset as GameObject;
                // Entries are keyed by Object.name, so two entries with the same name leave only
                // the later one.
                var listComponent = listGo.GetComponent<AssetList>();
                var assetList = listComponent.list;
                for (var i = 0; i < assetList.Length; i++)
                {
                    var resObj = assetList[i];
                    if (resObj != null)
                    {
                        _assetDict[resObj.name] = resObj;
                    }
                    else
                    {
                        // Null slots are logged with their index and skipped rather than failing
                        // the load.
                        Logger.Error("{0} AssetList idx:{1} is null!", _assetListFilePath, i);
                    }
                }
            }
            // The fields are cleared before the callback runs, so a Load called inside it keeps
            // its path and handler.
            var onLoadHandle = _onLoadHandle;
            _assetListFilePath = string.Empty;
            _onLoadHandle = null;
            if (onLoadHandle != null)
            {
                onLoadHandle.Invoke(result, _param);
            }
        }


        private void OnAssetListLoaded(UnityEngine.Object asset, AssetBundle ab)
        {
            var result = false;
            _ab = ab;
            if (_ab != null)
            {
                if (!_needDependKeep)
                {
                    _ab.Unload(false);
                }
            }

            if (asset != null)
            {
                result = true;
                var listGo = asset as GameObject;
                var listComponent = listGo.GetComponent<AssetList>();
                var assetList = listComponent.list;
                for (var i = 0; i < assetList.Length; i++)
                {
                    var resObj = assetList[i];
                    if (resObj != null)
                    {
                        _assetDict[resObj.name] = resObj;
                    }
                    else
                    {
                        Logger.Error("{0} AssetList idx:{1} is null!", _assetListFilePath, i);
                    }
                }
            }
            if (_onLoadHandle != null)
            {
                _onLoadHandle(result, _param);
            }
            _assetListFilePath = string.Empty;
            _onLoadHandle = null;
            _param = null;
        }
    }
}
