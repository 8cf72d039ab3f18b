/*
 * Singleton cache of sprite atlases, each held as an AssetLoadDict keyed by atlas name. Init
 * starts loading a fixed list of atlases and fires its completion callback once, after every load
 * has reported back. GetSprite and GetMat read from loaded atlases. SetImageSprite fills an Image
 * at once when its atlas is cached. Otherwise it shows a default sprite and queues the Image in
 * pendingImages, starting one asynchronous load per atlas name. OnLoadUIAtlasComplete caches the
 * new atlas and applies the queued sprites. Destroy releases every cached loader.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zero.TelnoLio.Game;
using Zero.TelnoLio.Base;

namespace Zero.UI
{
    public class USpriteMgr
    {
        private static USpriteMgr instance = new USpriteMgr();
        public static USpriteMgr Instance
        {
            get
            {
                return instance;
            }
        }
        //大图集的基础路径
        private static string AtlasBasePath = "Zero/UI/Atlas/";
        //图集缓存
        private Dictionary<string, AssetLoadDict> _spriteDict = new Dictionary<string, AssetLoadDict>();
        public Font font;
        private AssetLoadDict.LoadHandle _onLoaded;
        private int _loadedCount;
        private int _atlasCount;
        /// <summary>
        /// The key is the last path segment, so "UI/Atlas/common" is stored as "common"; two paths
        /// ending in the same name, or a second Init without Destroy, make Dictionary.Add throw.
        /// With both arrays empty no load starts and onLoaded is never called.
        /// </summary>
        public void Init(string[] dependAtlas, string[] unDependAtlas, AssetLoadDict.LoadHandle onLoaded)
        {
            _onLoaded = onLoaded;
            _loadedCount = 0;
            _atlasCount = dependAtlas.Length + unDependAtlas.Length;
            for (int i = 0; i < dependAtlas.Length; ++i)
            {
                AssetLoadDict load = new AssetLoadDict();
                string atlasName = dependAtlas[i];
                load.Load(atlasName, OnAtlasLoaded, true);
                string[] tmp = atlasName.Split('/');
                string name = tmp[tmp.Length - 1];
                _spriteDict.Add(name, load);
            }
            for (int i = 0; i < unDependAtlas.Length; ++i)
            {
                AssetLoadDict load = new AssetLoadDict();
                string atlasName = unDependAtlas[i];
                load.Load(atlasName, OnAtlasLoaded);
                string[] tmp = atlasName.Split('/');
                string name = tmp[tmp.Length - 1];
                _spriteDict.Add(name, load);
            }
        }

        /// <summary>
        /// Every callback counts, whether it succeeded or not, and the completion is reported as
        /// true with the param of the last callback. Clearing _onLoaded keeps any later callback
        /// from firing it again.
        /// </summary>
        public void OnAtlasLoaded(bool result, System.Object param)
        {
            _loadedCount++;
            if (_loadedCount >= _atlasCount)
            {
                //全部图集加载完成
                if (_onLoaded != null)
                {
                    _onLoaded(true, param);
                    _onLoaded = null;
                }
            }
        }

        public Sprite GetSprite(string atlasName, string spriteName)
        {
            if (_spriteDict.ContainsKey(atlasName))
                return _spriteDict[atlasName].GetAsset<Sprite>(spriteName);
            else
                return null;
        }

        /// <summary>
        /// The material is looked up inside the atlas under the atlas name plus "_mat", so atlas
        /// "common" yields "common_mat"; a missing atlas gives null.
        /// </summary>
        public Material GetMat(string atlasName)
        {
            if (_spriteDict.ContainsKey(atlasName))
                return _spriteDict[atlasName].GetAsset<Material>(atlasName + "_mat");
            else
                return null;
        }

        /// <summary>
        /// If the atlas is cached but has no asset with this id, only an error is logged and the
        /// Image keeps its current sprite. If the atlas is not cached, the default sprite is shown;
        /// it is null when the default atlas is not cached either.
        /// </summary>
        public void SetImageSprite(string atlasName, string id, Image curImg, string defaultName, string defaultId)
        {
            if(this._spriteDict.ContainsKey(atlasName))
            {
                Object sprite = this._spriteDict[atlasName].GetAsset(id);
                if(sprite != null)
                {
                    curImg.sprite = sprite as Sprite;
                    SetImageMat(curImg, atlasName);
                }
                else
                {                    
                    Zero.TelnoLio.Base.Logger.Error("{0}图集里{1}不存在",atlasName,id);
                }
            }
            else
            {
                Sprite sprite = this.GetSprite(defaultName, defaultId);
                curImg.sprite = sprite;
                SetImageMat(curImg, defaultName);

                //去异步加载
                ImageCachedInfo cacheInfo = new ImageCachedInfo();
                cacheInfo.id = id;
                cacheInfo.name = atlasName;
                cacheInfo.img = curImg;
                // Only the first request for an atlas creates a loader, from AtlasBasePath plus
                // the name, e.g. "Zero/UI/Atlas/common". Later requests join its list, so an atlas
                // loads at most once while pending. The loaded atlas is cached under the bare
                // name, not the last path segment.
                if (!this.pendingImages.ContainsKey(atlasName))
                {
                    List<ImageCachedInfo> list = new List<ImageCachedInfo>();
                    list.Add(cacheInfo);
                    string path = AtlasBasePath + atlasName;
                    cacheInfo.assetLoad = new AssetLoadDict();
                    cacheInfo.assetLoad.Load(path, OnLoadUIAtlasComplete, false, cacheInfo);
                    this.pendingImages.Add(atlasName, list);
                }
                else
                {
                    this.pendingImages[atlasName].Add(cacheInfo);
                }
            }
        }

        /// <summary>
        /// Each call builds a new Material. If Shader.Find cannot find the shader, the Image is
        /// left as it was.
        /// </summary>
        public void SetImageShader(Image image, string shaderName)
        {
            Shader shader = Shader.Find(shaderName);
            if (shader != null)
            {
                image.material = new Material(shader);
            }
        }

        /// <summary>
        /// The material is replaced only when the atlas holds a "_mat" asset; otherwise the Image
        /// keeps whatever material it had.
        /// </summary>
        private void SetImageMat(Image image, string matName)
        {
            Material mat = this.GetMat(matName);
            if (mat != null)
            {
                image.material = mat;
            }
        }

        /// <summary>
        /// The loader made in SetImageSprite becomes the cached atlas if it loaded. Queued images whose sprite
        /// is not found keep the default sprite, and the queue is dropped either way.
        /// </summary>
        private void OnLoadUIAtlasComplete(bool result, System.Object param)
        {
            ImageCachedInfo cacheInfo = param as ImageCachedInfo;
            string name = cacheInfo.name;
            // The ContainsKey guard stops Add from throwing if the name was cached meanwhile; the
            // sprites are then read from the earlier atlas.
            if(result && !this._spriteDict.ContainsKey(name))
            {
                this._spriteDict.Add(name, cacheInfo.assetLoad);
            }
            if(this.pendingImages.ContainsKey(name))
            {
                foreach(var item in this.pendingImages[name])
                {
                    Sprite sprite = this.GetSprite(item.name, item.id);
                    if(sprite != null)
                    {
                        item.img.sprite = sprite;
                        this.SetImageMat(item.img, item.name);
                    }
                }
                this.pendingImages.Remove(name);
            }
        }

        /// <summary>
        /// Pending entries in pendingImages are not cleared here, so their callbacks can still
        /// arrive after Destroy.
        /// </summary>
        public void Destroy()
        {
            foreach (var item in this._spriteDict)
            {
                item.Value.Destroy();
            }
            _spriteDict.Clear();            
        }

        /// <summary>
        /// Maps an atlas name to the Images waiting on it; a key exists only while that atlas load
        /// is outstanding.
        /// </summary>
        private Dictionary<string, List<ImageCachedInfo>> pendingImages = new Dictionary<string, List<ImageCachedInfo>>();

        /// <summary>
        /// Describes one queued request; assetLoad is set only on the first entry for each atlas.
        /// </summary>
        public class ImageCachedInfo
        {
            public string name;
            public string id;
            public Image img;
            public AssetLoadDict assetLoad;
        }
    }
}
