/*
 * Singleton pool of UTextureCameras kept under a persistent "modelRoot" object. Init must run
 * first, because it creates the root and cameraList. getUTextureCamera reuses the most recently
 * cached camera or builds one with a new index. destroyCamera deactivates and caches up to
 * MAX_CACHE_NUM cameras and destroys any beyond that. destroy releases only the cached cameras.
 */
using UnityEngine;
using System.Collections.Generic;
using Zero.TelnoLio.Base;
using Assets.Scripts.Zero.Game.Role;

namespace Zero.UI
{
    public class UTextureMgr
    {
        //缓存最大数量
        private const int MAX_CACHE_NUM = 6;
        //绘制序列号，保证唯一性
        private uint index;
        private static UTextureMgr instance = new UTextureMgr();
        public static UTextureMgr Instance
        {
            get
            {
                return instance;
            }
        }
        private GameObject Root;
        private List<UTextureCamera> cameraList;
        private List<UTextureCamera> destroyCameraList = new List<UTextureCamera>();
        public void Init()
        {            
            Root = GameObject.Find("modelRoot");
            if(Root == null)
            {
                Root = new GameObject("modelRoot");
            }
            // Keeps the root, and so every camera and model under it, alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(Root);
            cameraList = new List<UTextureCamera>();
        }

        public UTextureCamera getUTextureCamera()
        {
            UTextureCamera cam = null;
            int count = destroyCameraList.Count;
            if (count > 0)
            {
                cam = destroyCameraList[count - 1];
                destroyCameraList.RemoveAt(count - 1);
                cam.SetActive(true);
            }
            else
            {
                // The index grows only when a new camera is built, so reused cameras keep their
                // original slot and indices stay unique.
                index += 1;
                cam = new UTextureCamera(index, Root);
            }            
            cameraList.Add(cam);
            return cam;
        }

        public Material mat;

        /// <summary>
        /// The camera is cached or destroyed whether or not it was in cameraList. The return value
        /// only says whether it was removed from that list.
        /// </summary>
        public bool destroyCamera(UTextureCamera cam)
        {
            if (cam != null)
            {
                bool removed = cameraList.Remove(cam);
                int count = destroyCameraList.Count;
                if (count < MAX_CACHE_NUM)
                {
                    cam.SetActive(false);
                    destroyCameraList.Add(cam);
                }
                else
                {
                    cam.destory();
                    cam = null;
                }
                return removed;
            }
            else
                return false;
        }

        /// <summary>
        /// Cameras still handed out in cameraList and the root object are left untouched.
        /// </summary>
        public void destroy()
        {
            for(int i=0; i<destroyCameraList.Count; ++i)
            {
                destroyCameraList[i].destory();
            }
            destroyCameraList.Clear();
        }
    }
}
