/*
 * Holds the data for one asset load (type, URL, file URL, save and unload flags) and two callback
 * lists: one run on success and one on failure, each given the AssetLoader. The add methods ignore
 * null and already registered delegates, so a delegate added twice still fires once. The remove
 * methods report how many callbacks are still registered.
 */
using System;
using System.Collections.Generic;
namespace Assets.Scripts.Zero.Base.LoadManager
{
   public  class AssetRecord
    {
        /// <summary>
        /// Both lists are created by Init from the constructor, so they are never null; _error
        /// takes the same delegate type as _completes.
        /// </summary>
        List<AssetLoader.LoadComplete> _completes;
        List<AssetLoader.LoadComplete> _error;
        public Type type;
        public String Url;
        public String FileUrl;
        public bool NeedSave;
        public bool NeedUnload;
        public AssetRecord()
        {
            Init();
        }

        void Init()
        {
            _completes = new List<AssetLoader.LoadComplete>();
            _error = new List<AssetLoader.LoadComplete>();
        }

        /// <summary>
        /// 移除完成回调
        /// </summary>
        public int RemoveComplete(AssetLoader.LoadComplete complete)
        {
            if (complete != null)
            { 
                if (_completes.Contains(complete))
                {
                    _completes.Remove(complete);
                }
            }
            // The count comes back even when nothing was removed: with 2 registered and an unknown
            // delegate passed, the result is still 2.
            return _completes.Count;
        }

        /// <summary>
        /// 添加加载完成回调
        /// </summary>
        public void AddComplete(AssetLoader.LoadComplete complete)
        {
            if (complete == null)
            {
                return;
            }

            if (!_completes.Contains(complete))
            {
                _completes.Add(complete);
            }
        }

        public void DoComplete(AssetLoader loader)
        {
            // A callback that adds to or removes from this list while the loop runs makes the List
            // enumerator throw InvalidOperationException.
            foreach (AssetLoader.LoadComplete complete in _completes)
            { 
                if(complete != null)
                {
                    complete(loader);
                }
                
            }
        }

        /// <summary>
        /// 移除失败回调
        /// </summary>
        public int RemoveError(AssetLoader.LoadComplete error)
        {
            if (error != null)
            { 
                if (_error.Contains(error))
                {
                    _error.Remove(error);
                }
            }
            return _error.Count;
        }

        /// <summary>
        /// 添加加载失败回调
        /// </summary>
        public void AddError(AssetLoader.LoadComplete error)
        {
            if (error == null)
            {
                return;
            }

            if (!_error.Contains(error))
            {
                _error.Add(error);
            }
        }

        public void DoError(AssetLoader loader)
        {
            // The same rule holds here: changing _error from inside a failure callback breaks the
            // loop.
            foreach (AssetLoader.LoadComplete error in _error)
            { 
                if(error != null)
                {
                    error(loader);
                }
            }
        }
    }
}
