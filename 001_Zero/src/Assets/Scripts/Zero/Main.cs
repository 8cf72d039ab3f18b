/*
 * Drives game startup. It optionally loads the main asset bundle, then shows a start loading view
 * and loads the font. Next it either asks CallJavaManager to check the app version or loads
 * shaders, the common atlas and Lua files directly. Each finished step calls UpdateProgressBar,
 * and Update starts InitGame once five steps have counted; InitGame boots the Lua runtime and
 * hands control to Lua. The _luaPrepare flag, set only in InitGame, gates every per-frame Lua
 * tick, the Lua exit call and the login callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zero.TelnoLio;
using Zero.TelnoLio.Game;
using Zero.UI;
using Zero.TelnoLio.Base;
using Zero.Game.Consts;
using Assets.Plugins.Scripts.Zero.View;
using Assets.Scripts.Zero.Base.LoadManager;
using Assets.Plugins.Scripts.Zero.UpdateSys;
using Game.Manager;
using Assets.Scripts.Zero;
using Assets.Scripts.Zero.Core.Utils;
using Assets.Scripts.Zero.Game.Role;
using DG.Tweening;
using Logger = Zero.TelnoLio.Base.Logger;

namespace Assets.Scripts.Zero
{
    public class Main : MonoBehaviour
    {
        /// <summary>
        /// Must equal the number of UpdateProgressBar calls expected: start view, font, shader,
        /// atlas and Lua files, five in all.
        /// </summary>
        private const int _loadCallbackCount = 5;//需要加载的的文件数量

        private GameObject _uiViewLayerGo;
        private GameObject _loadViewGo;
        private bool _luaPrepare = false; //LUA初始化完成
        private bool _isGameInit = false;
        /// <summary>
        /// Counts finished load steps; Update compares it with _loadCallbackCount, and
        /// UpdateProgressBar uses it for the progress ratio.
        /// </summary>
        private int _loadedRecord = 0;
        /// <summary>
        /// Maps a load key to its completion handler; keys starting with # are not asset paths, and
        /// LoadAsset calls their handlers directly.
        /// </summary>
        private readonly Dictionary<string, AssetLoader.LoadComplete> _dicNeedLoadAsset = new Dictionary<string, AssetLoader.LoadComplete>();


        private static GameObject _listenObj = null;
        /// <summary>
        /// Lazily creates one object that survives scene loads; InitManager attaches the
        /// AudioListener to it.
        /// </summary>
        public static GameObject listenObj
        {
            get
            {
                if (null == _listenObj)
                {
                    _listenObj = new GameObject("listenObj");
                    UnityEngine.Object.DontDestroyOnLoad(_listenObj);
                }
                return _listenObj;
            }
        }
        void Awake()
        {
            // Tears down any existing Lua runtime and clears Unity's downloaded asset cache before
            // Start begins loading.
            LuaScriptMgr.TotalDestroy();
            Caching.CleanCache();
        }
        // Use this for initialization
        void Start()
        {
            // vSync is turned off so that the target frame rate of 60 takes effect, since Unity
            // ignores targetFrameRate while vSync is on.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;

            // Must be found before the start view loads, because OnStartLoadViewCallback parents
            // the view under this layer.
            _uiViewLayerGo = GameObject.Find("URoot/Canvas/LowLayer");
            GameStart();
        }

        private void GameStart()
        {
            if (GameDefine.LOAD_ASSETBUNDLE)
            {
                AssetMgr.AddLoad<GameObject>(Game.Consts.GamePaths.MainAssetBundlePath, OnGameStartAssetbundleHandle, true, true, null);
            }
            else
            {
                OnGameStartAssetbundleHandle();
            }
        }

        /// <summary>
        /// The default null parameter lets GameStart call this directly when bundles are not used;
        /// the loader argument is never read.
        /// </summary>
        private void OnGameStartAssetbundleHandle(AssetLoader loader = null)
        {
            InitCamera();
            LoadStartLoadView();
            LoadFont();
        }

        private void InitCamera()
        {
            // Each layer index becomes one mask bit, e.g. index 8 gives 1 << 8 = 256; OR-ing the
            // four bits makes the main camera render only these layers.
            int defaultLayer = 1 << LayerMask.NameToLayer(LayerType.LAYER_DEFAULT);
            int renderLayer = 1 << LayerMask.NameToLayer(LayerType.LAYER_RENDER);
            int mainRoleLayer = 1 << LayerMask.NameToLayer(LayerType.LAYER_MAINROLE);
            int t4mLayer = 1 << LayerMask.NameToLayer(LayerType.LAYER_T4M);
            
            Camera.main.cullingMask = defaultLayer | renderLayer | mainRoleLayer | t4mLayer;
        }

        
        private void LoadStartLoadView()
        {
            AssetMgr.AddLoad<GameObject>(Game.Consts.GamePaths.StartLoadView, OnStartLoadViewCallback, true, true, null);//加载启动界面
        }

        private void OnStartLoadViewCallback(AssetLoader loader)
        {
            // On a missing asset the method returns early, so this step never counts toward the
            // five and InitGame never starts.
            if (loader.MainAsset == null)
            {
                global::Plugins.Utils.SimpleLogger.instance.Error("StartLoadView Asset is null");
                return;
            }
            _loadViewGo = Instantiate(loader.MainAsset as GameObject);
            StartLoadView.Instance.Init(_loadViewGo);
            StartLoadView.Instance.SetParent(_uiViewLayerGo.transform);
            gameObject.AddComponent<DriverUpdate>();
            // With bundles, the remaining loads begin only when the version check answers through
            // callback_checkAppVersion; otherwise they start here.
            if (GameDefine.LOAD_ASSETBUNDLE)
            {
                CallJavaManager.Instance.CheckAppVersion();
            }
            else
            {
                InitEnterGame();
            }
            UpdateProgressBar();
        }

        private void LoadFont()
        {
            AssetMgr.AddLoad<GameObject>(Game.Consts.GamePaths.FontFilePath, OnFontLoadCallback, true, false, null);//加载字体文件
        }

        private void InitEnterGame()
        {
            InitNeedLoadAsset();
        }

        private void InitNeedLoadAsset()
        {
            // Dictionary.Add throws on a repeated key, so this chain can run only once per Main
            // instance.
            _dicNeedLoadAsset.Add("#0", CallShaderLoad);
            _dicNeedLoadAsset.Add("#1", CallAtlasLoad);
            _dicNeedLoadAsset.Add("#2", CallLuaFileLoad);
            LoadAsset();
        }

        private void OnFontLoadCallback(AssetLoader loader)
        {
            if (loader.MainAsset == null)
            {
                 global::Plugins.Utils.SimpleLogger.instance.Error("Font Asset is null");
                return;
            }
            USpriteMgr.Instance.font = loader.MainAsset as Font;
            UpdateProgressBar();
            Logger.Info("加载字体库成功");
            UpdateGameReses();
        }

        private void UpdateGameReses()
        {
            DestroyObject(GameObject.Find("CoroutineMgr"));
        }

        private void LoadAsset()
        {
            foreach (KeyValuePair<string, AssetLoader.LoadComplete> item in _dicNeedLoadAsset)
            {
                // A key beginning with # marks a manager-driven load: its handler runs at once
                // with a null loader, which each of these handlers ignores.
                if (item.Key.IndexOf("#") == 0)
                {
                    item.Value(null);
                }
                else
                {
                    // Any other key is an asset path queued with AssetMgr, which Update pumps
                    // every frame.
                    AssetMgr.AddLoad<GameObject>(item.Key, item.Value, true, true, null);
                }
            }
        }

        private void CallLuaFileLoad(AssetLoader loader)
        {
            LuaFileManager.Instance.Init(OnLuaLoadCallback);
        }
        private void OnLuaLoadCallback(bool result, object param)
        {
            // A failed Lua load is logged without counting, leaving progress short of five; the
            // shader handler behaves the same way.
            if (!result)
            {
                Logger.Error("加载lua文件失败（由prefab生成的Assetbundle）");
                return;
            }
            UpdateProgressBar();
            Logger.Info("加载luaFile成功");
        }

        private void CallAtlasLoad(AssetLoader loader)
        {
            string[] spriteNames = new string[]{
            Game.Consts.GamePaths.GlobalCommonPath };
            string[] materialNames = new string[0];
            USpriteMgr.Instance.Init(spriteNames, materialNames, OnAtlasLoadCallback);
        }

        private void OnAtlasLoadCallback(bool result, object data)
        {
           // Counts whatever the result, unlike the shader and Lua handlers.
           UpdateProgressBar();
            Logger.Info("加载Atlas成功");
        }

        private void CallShaderLoad(AssetLoader loader)
        {
            ShaderManager.Instance.Init(OnShaderLoadCallback, null);
        }

        private void OnShaderLoadCallback(bool result, object param)
        {
            if (!result)
            {
                Logger.Error("加载shader失败");
                return;
            }
            UpdateProgressBar();
            Logger.Info("加载shader成功");
        }

        private void UpdateProgressBar()
        {
            // Example: after the second step the slider gets 2 / 5f = 0.4, the log shows 2 * 100 /
            // 5 = 40 using integer math, and the text reads 2/5.
            _loadedRecord++;
            StartLoadView.Instance.UpdateSlider(_loadedRecord / (float)_loadCallbackCount);
            Logger.Info(string.Format("正在加载: {0}", _loadedRecord * 100 / _loadCallbackCount));
            StartLoadView.Instance.SetSliderText(string.Format("正在加载: {0}/{1}", _loadedRecord.ToString(), _loadCallbackCount));
        }

        private IEnumerator InitGame()
        {
            //基础插件初始化
            Logger.Info("游戏初始化");

            // Lua module lookups are redirected to bytes from LuaFileManager under the
            // LuaListPrePath prefix; this loader is installed before LuaScriptMgr starts.
            LuaInterface.LuaStatic.Load = name => LuaFileManager.Instance.getLuaBytes(Game.Consts.GamePaths.LuaListPrePath + name);
            LuaScriptMgr.Instance.Start();
            // Set before InitManager and OnGameStartInitComplete, so frame ticks and callbacks
            // reach Lua from this point on.
            _luaPrepare = true;
            InitManager();
            OnGameStartInitComplete();
            // All work runs in the coroutine's first step; the single yield only ends it.
            yield return true;
        }

        private void InitManager()
        {
            KeyBoardManager.instance.Init();
            SoundFxManager.instance.AudioListenerObj = listenObj;
            SoundFxManager.instance.AudioListenerObj.AddComponent<AudioListener>();
            // Initializes DOTween with tween recycling on and capacity for 100 tweeners and 30
            // sequences.
            DOTween.Init(true).SetCapacity(100, 30);
            // GameObject.Find returns null when no object is named Main Camera, so this line
            // depends on that object; NativeProxy there receives HandleNativeCall.
            GameObject.Find("Main Camera").AddComponent<NativeProxy>();
        }

        private void OnGameStartInitComplete()
        {
            StartLoadView.Instance.Dispose(); 
            LuaScriptMgr.Instance.CallLuaFunction("GameInit.OnAppInited");
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                CallJavaManager.Instance.OnKeycodeBack();
            }

            TimeHelper.Update();
            AssetMgr.Update();
            ModelLoadMgr.Update(TimeHelper.curDeltaTime);

            // _isGameInit makes this fire only once, even though the count is checked every frame.
            if ((_loadedRecord >= _loadCallbackCount) && !_isGameInit)
            {
                _isGameInit = true;
                StartCoroutine(InitGame());
            }

            if(_luaPrepare)
            {
                LuaScriptMgr.Instance.Update();
            }
        }

        void LateUpdate()
        {
            if(_luaPrepare)
            {
                LuaScriptMgr.Instance.LateUpdate();
            }
        }

        void FixedUpdate()
        {
            if(_luaPrepare)
            {
                LuaScriptMgr.Instance.FixedUpdate();
            }
            
        }

        void OnDestroy()
        {
            // The Lua exit hook and teardown run only if Lua was started; the Logger is released
            // in either case.
            if(_luaPrepare)
            {
                LuaScriptMgr.Instance.CallLuaFunction("GameInit.GameExit");
                LuaScriptMgr.TotalDestroy();
            }
            Logger.Release();
        }

        void callback_checkAppVersion(string str)
        {
            // Any reply other than "4" starts DriverUpdate with InitEnterGame as its callback; a
            // reply of "4" returns without starting the remaining loads from here.
            if (!str.Equals("4"))
            {
                DriverUpdate.StartUpdate(InitEnterGame);
                return;
            }
        }

        void callback_login(string str)
        {
            // Login results that arrive before Lua is ready are dropped, not queued.
            if( !_luaPrepare )
            {
                return;
            }
            LuaScriptMgr.Instance.CallLuaFunction("GameInit.LoginSDKCallBack", str);
        }

        void callback_switchUser(string str)
        {
            if (!_luaPrepare)
            {
                return;
            }
            // Switching user goes to the same Lua login handler as callback_login.
            LuaScriptMgr.Instance.CallLuaFunction("GameInit.LoginSDKCallBack", str);
        }

        void callback_showConfirm(string str)
        {

        }
    }
}
