/*
 * Builds the on-screen joystick and forwards touch and raycast input to Lua. Init starts an
 * asynchronous load of the joystick prefab. Done moves the prefab's two child images under the
 * scene's Canvas as an ETCJoystick with its thumb, creates an EasyTouch object whose touch events
 * call Lua functions, and then calls "Manual.Done". _inited records that this setup exists, so a
 * second Init only repeats the Lua notification, and Dispose knows whether to tear objects down or
 * cancel the pending load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core.Easing;

namespace Zero.Game
{
    using Assets.Scripts.Zero.Base.LoadManager;
    using Zero.TelnoLio.Base;

    public class ManualCtrl
    {
        private Sprite _background ;
        private Sprite _thumbicon ;
        /// <summary>
        /// Keeps the loaded prefab referenced until Dispose clears it.
        /// </summary>
        private UnityEngine.Object _joyItem;

        private EasyTouch _easyTouch;
        private ETCJoystick _joyStick;
        private GameObject _joystickGo;
        private bool _inited = false;
        private ManualCtrl()
        {
        }
        private static ManualCtrl _instance = null;

        public void Init()
        {
            // Already built: Lua is told the joystick is ready without loading it again.
            if (_inited)
            {
                LuaScriptMgr.Instance.CallLuaFunction("Manual.Done");
                return;
            }
            // Clearing the sprites makes Done read them afresh from the loaded prefab.
            _background = null;
            _thumbicon = null;
            AssetMgr.AddLoad<GameObject>("Zero/UI/Module/JoyStick/JoyStick", Done, true, true);
        }

        private void Done(AssetLoader assetLoader)
        {
            // If the asset failed to load, nothing is built and Lua is never notified.
            if (assetLoader.MainAsset != null)
            {
                _joyItem = assetLoader.MainAsset;

                GameObject root = assetLoader.MainAsset as GameObject;

                // Child 0 of the prefab must carry the background Image and child 1 the thumb
                // Image. The sprites are read from the asset itself, not from the copy made below.
                if (this._background == null)
                {
                    this._background = root.transform.GetChild(0).GetComponent<Image>().sprite;
                }
                if (this._thumbicon == null)
                {
                    this._thumbicon = root.transform.GetChild(1).GetComponent<Image>().sprite;
                }
                // The work is done on a copy, so the loaded asset stays unchanged.
                root = GameObject.Instantiate<GameObject>(root);

                //常规的手动摇杆输入
                _easyTouch = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                EasyTouch.SetIgnoreLayer(4);
                // These are static events, so the handlers stay registered until Dispose removes
                // them.
                EasyTouch.On_TouchStart += TouchStart;
                EasyTouch.On_TouchDown += Touch;
                EasyTouch.On_TouchUp += TouchEnd;

                _joystickGo = root.transform.GetChild(0).gameObject;
                GameObject thumbGo = root.transform.GetChild(1).gameObject;
                _joystickGo.name = "JoyStickLayer";
                // A Canvas must exist in the scene; the first one found becomes the joystick's
                // parent.
                _joystickGo.transform.SetParent(MonoBehaviour.FindObjectOfType<Canvas>().transform);
                // Passing false keeps the thumb's local layout instead of its world position.
                thumbGo.transform.SetParent(_joystickGo.transform, false);
                thumbGo.GetComponent<Image>().preserveAspect = true;
                // The thumb is sized to 80 by 80 and the base below to 130 by 130, both keeping
                // their aspect ratio.
                thumbGo.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 80f);
                thumbGo.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 80f);
                _joystickGo.AddComponent<CanvasGroup>();
                _joyStick = _joystickGo.AddComponent<ETCJoystick>();
                _joystickGo.GetComponent<ETCJoystick>().thumb = thumbGo.transform as RectTransform;
                _joystickGo.GetComponent<Image>().preserveAspect = true;
                _joystickGo.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 130f);
                _joystickGo.GetComponent<Image>().rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 130f);
                // This hides the added components only from the hierarchy view.
                _joystickGo.GetComponent<CanvasGroup>().hideFlags = HideFlags.HideInHierarchy;
                _joystickGo.GetComponent<CanvasRenderer>().hideFlags = HideFlags.HideInHierarchy;
                // The joystick starts inactive and hidden.
                _joyStick.activated = false;
                _joyStick.visible = false;

                // Both children were moved out of the copy first, so destroying the rest of it
                // leaves them in place.
                GameObject.DestroyImmediate(root);
                this._inited = true;
                LuaScriptMgr.Instance.CallLuaFunction("Manual.Done");
            }
        }
        
        public EasyTouch easyTouch
        {
            get { return _easyTouch; }
        }

        public ETCJoystick JoyStick
        {
            get { return _joyStick; }
        }

        public GameObject JoyStickGo
        {
            get { return _joystickGo; }
        }

        public static ManualCtrl Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ManualCtrl();

                return _instance;
            }
        }

        public void Dispose()
        { 
            // Without a finished setup, only the pending load is cancelled; the Done method group
            // compares equal to the delegate passed in Init.
            if(this._inited)
            {
                // Unsubscribing is required, because the static events would otherwise keep
                // calling this instance.
                EasyTouch.On_TouchStart -= TouchStart;
                EasyTouch.On_TouchDown -= Touch;
                EasyTouch.On_TouchUp -= TouchEnd;
                GameObject.DestroyImmediate(_joystickGo);
                GameObject.DestroyImmediate(_easyTouch.gameObject);
                this._inited = false;
            }
            else
            {
                AssetMgr.CancelLoad<GameObject>("Zero/UI/Module/JoyStick/JoyStick", Done);
            }

            if(this._joyItem != null)
            {
                this._joyItem = null;
            }
        }

        private void TouchStart(Gesture gesture)
        {
            LuaScriptMgr.Instance.CallLuaFunction("Manual.TouchStart", gesture);
        }

        private void Touch(Gesture gesture)
        {
            LuaScriptMgr.Instance.CallLuaFunction("Manual.Touch", gesture);
        }

        private void TouchEnd(Gesture gesture)
        {
            LuaScriptMgr.Instance.CallLuaFunction("Manual.TouchEnd", gesture);
        }
       
        /// <summary>
        /// Casts a sphere of radius 0.3 with unlimited length from the main camera through the
        /// screen point. The point and all hits on the mask, possibly none, are passed to
        /// "Manual.RayList".
        /// </summary>
        public void CastRay(Vector2 screenPoint, int mask)
        {
            if (Camera.main != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(screenPoint);
                RaycastHit[] hits = Physics.SphereCastAll(ray, 0.3f, float.PositiveInfinity, mask);
                LuaScriptMgr.Instance.CallLuaFunction("Manual.RayList", screenPoint, hits);
            }
            else
            {
                // Without a main camera, no Lua callback is made.
                Logger.Warning("None Main Camera");
            }
        }

        /// <summary>
        /// Sends only the first hit to "Manual.RayGround"; when the ray hits nothing, Lua gets no
        /// call.
        /// </summary>
        public void RayGround(Vector2 screenPoint, int mask)
        {
            RaycastHit hit;
            if (Camera.main != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(screenPoint);
                if (Physics.Raycast(ray, out hit, float.MaxValue, mask))
                {
                    LuaScriptMgr.Instance.CallLuaFunction("Manual.RayGround", hit);
                }
            }
            else
            {
                Logger.Warning("None Main Camera");
            }
        }
    }
}
