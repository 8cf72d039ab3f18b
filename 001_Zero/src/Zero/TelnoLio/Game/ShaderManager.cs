/*
 * Shared shader lookup. With asset bundles on, Init loads the shader list, and FindShader tries
 * that list, then Shader.Find, then the list's default shader, logging a warning or error at each
 * fallback. With bundles off only Shader.Find is used, and Init reports success at once.
 */
using Assets.Scripts.Zero.Base.LoadManager;
using Assets.Scripts.Zero.Game.Consts;
using Zero.Game.Consts;
using Zero.TelnoLio.Base;
using UnityEngine;
using Logger = Zero.TelnoLio.Base.Logger;

namespace Zero.TelnoLio.Game
{
    public class ShaderManager
    {
        /// <summary>
        /// Looked up only as a key in the loaded list, as the last resort in FindShader.
        /// </summary>
        private readonly string _defaultShaderName = "X1/Diffuse";
        private AssetLoadDict _shaderDict = new AssetLoadDict();

        private ShaderManager()
        {
        }

        private static readonly ShaderManager _instance = new ShaderManager();
        public static ShaderManager Instance
        {
            get
            {
                return _instance;
            }
        }
        public void Init(AssetLoadDict.LoadHandle onLoaded, object param = null)
        {
            if (GameDefine.LOAD_ASSETBUNDLE)
            {
                // param is passed through to onLoaded unchanged.
                _shaderDict.Load(GamePaths.ShaderListFilePath, onLoaded, true, param);
            }
            else
            {
                // There is nothing to load, so a non-null handler is called straight away with
                // true.
                if (onLoaded != null)
                {
                    onLoaded(true, param);
                }
            }
        }

        public Shader FindShader(string shaderName)
        {
            Shader shader = null;

            if (GameDefine.LOAD_ASSETBUNDLE)
            {
                shader = _shaderDict.GetAsset<Shader>(shaderName);
                if (shader == null)
                {
                    Logger.Warning("在ShaderList中找不到shader：{0}", shaderName);
                    shader = Shader.Find(shaderName);
                    if (shader == null)
                    {
                        // The default comes only from the list; if it is missing too, the method
                        // logs an error and returns null.
                        shader = _shaderDict.GetAsset<Shader>(_defaultShaderName);
                        if (shader == null)
                        {
                            Logger.Error("找不到shader：{0}，默认的shader也找不到：{1}", shaderName, _defaultShaderName);
                        }
                        else
                        {
                            Logger.Warning("找不到shader：{0}，使用默认的shader【{1}】代替", shaderName, _defaultShaderName);
                        }
                    }
                }
            }
            else
            {
                // Without bundles there is no default fallback, so a missing shader gives null.
                shader = Shader.Find(shaderName);
                if (shader == null)
                {
                    Logger.Error("找不到shader：{0}", shaderName);
                }
            }
            return shader;
        }

        public void RefreshShaders(GameObject go)
        {
        }
    }
}
