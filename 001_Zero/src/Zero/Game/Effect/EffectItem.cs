/*
 * Holds one effect. The constructor creates a container GameObject named "Effect_<uid>", and
 * EffectCallback instantiates the loaded prefab as its child once AssetMgr has loaded _effectUrl.
 * inLoad marks a load that is still pending, so Cancel can withdraw the callback. Dispose removes
 * only the child; EffectResLoadMgr.Dispose destroys the container.
 */
using System;
using Assets.Scripts.Zero.Base.LoadManager;
using UnityEngine;

namespace Zero.Game.Effect
{
    public class EffectItem
    {
        public ulong uid { get { return _uid; } }
        public GameObject gameObject { get { return _gameObject; } }

        public Vector3 Pos
        {
            get
            {
                // Refreshes the cached position from the live transform. Once the container is
                // destroyed, Unity's bool check fails and the last cached value is returned.
                if (gameObject)
                {
                    this._pos = gameObject.transform.position;
                }
                return this._pos;
            }
            set
            {
                this._pos = value;
                if (gameObject)
                {
                    gameObject.transform.position = value;
                }
            }
        }

        /// <summary>
        /// Each read creates a new delegate, but delegates bound to the same method and instance
        /// compare equal, so CancelLoad can match the one given to AddLoad.
        /// </summary>
        public AssetLoader.LoadComplete effectCompleteFunc {
            get
            {
                return EffectCallback;
            }
        }

        public bool inLoad { get { return _inLoad; } set { _inLoad = value; } }
        private readonly UInt64 _uid;
        private String _effectUrl;
        private Vector3 _pos = Vector3.zero;
        private bool _inLoad = false;
        private bool _effectLoaded = false;
        private GameObject _gameObject;
        private GameObject _effect;
        public EffectItem(UInt64 uid)
        {
            this._uid = uid;
            _gameObject = new GameObject("Effect_" + uid);
            _gameObject.transform.localScale = Vector3.one;
            _gameObject.transform.localRotation = Quaternion.identity;
        }

        public EffectItem(UInt64 uid, String path, Vector3 offset)
            : this(uid)
        {
            this._effectUrl = path;
            gameObject.transform.position = offset;
            
        }

        private void EffectCallback(AssetLoader loader)
        {
            // Nothing changes when the asset failed to load or the container has already been
            // destroyed.
            if ((loader.MainAsset != null) && gameObject != null)
            {
                _effectLoaded = true;
                this._inLoad = false;
                _effect = GameObject.Instantiate(loader.MainAsset) as GameObject;
                _effect.transform.SetParent(gameObject.transform);
                // The child is reset to zero local position, identity rotation and unit scale, so
                // it sits exactly on the container.
                _effect.transform.localPosition = Vector3.zero;
                _effect.transform.localRotation = Quaternion.identity;
                _effect.transform.localScale = Vector3.one;
            }
            else
            { 
                //加载失败
            }
        }

        void Cancel()
        {
            if (inLoad)
            {
                AssetMgr.CancelLoad<EffectItem>(this.url, this.effectCompleteFunc);
                inLoad = false;
                
            }
        }
      
        public void Dispose()
        {
            Cancel();


            // Only the instantiated child is destroyed; the container and uid remain, so the item
            // can be loaded again.
            if (_effectLoaded)
            {
                if (this._effect != null)
                {
                    GameObject.DestroyImmediate(this._effect);
                    this._effect = null;
                }
                _effectLoaded = false;
            }
          
        }

        public string url
        {
            get { return _effectUrl; }
        }

    }

}
