/*
 * Wraps one role's render object in a ModelCtrl that loads and owns the visual model. StartLoad
 * stores the ModelData and hands it to ModelCtrl, and ReLoad repeats it a bounded number of times.
 * Once a model is set, OnFinishLoad measures Radius and Height from the Body renderer's bounds,
 * marks the role loaded and fires a one-shot callback. Mount and child lookups search the loaded
 * model's transforms by name and fall back to the root object. Update forwards ticks to ModelCtrl,
 * and the static FindMountTarget helpers find a RoleModel from a uid in a GameObject's name
 * through ModelLoadMgr.
 */
using System;
using UnityEngine;
using Zero.Game.Role;
using DG.Tweening;
using Zero.TelnoLio.Base;

namespace Assets.Scripts.Zero.Game.Role
{
    public class RoleModel : BaseModel
    {
        /// <summary>
        /// Created in the constructor and set to null by Dispose. Update checks it for null before
        /// use.
        /// </summary>
        private ModelCtrl _modelCtrl;
        public bool IsDead;
        public RoleModel(ulong uid)
            : base(uid, "RR", RenderType.RoleRender)
        {

            _modelCtrl = new ModelCtrl(this);
        }

        public float Scale
        {
            get { return _modelCtrl.Scale; }
            set { _modelCtrl.Scale = value; }
        }

        /// <summary>
        /// Once the model is Done, this is the top of the Body renderer's world bounds
        /// (bounds.max.y), a world y coordinate. Before that it falls back to the measured Height.
        /// </summary>
        private float RealHeight
        {
            get
            {
                if (_modelCtrl.Done)
                {
                    return _modelCtrl.Body.GetComponent<Renderer>().bounds.max.y;
                  
                }
                return Height;
            }
        }
        /// <summary>
        /// OnFinishLoad returns at once unless ModelCtrl reports Done, so measuring and the
        /// callback happen only after the model is really in place.
        /// </summary>
        public void SetModel(GameObject go)
        {
            _modelCtrl.SetModel( go);
            OnFinishLoad();
        }

        public void SetTexture(int texIndex)
        {
            _modelCtrl.SetTexture(texIndex);
        }

        /// <summary>
        /// Mount types map as 0 to root, 1 to head, 2 to "body 1", 3 to Lhand and 4 to Rhand. Any
        /// other value gives the root.
        /// </summary>
        public override Transform GetMount(int mount_type)
        {
            switch (mount_type)
            {
                case 0: return gameObject.transform;
                case 1:
                    {
                        var target = GetMount("head");
                        // GetMount(string) returns the root when no child matches, so equality
                        // with the root means there is no head bone. A named child is created
                        // once, so later lookups find it. With Height 2 it sits 2 units above the
                        // root.
                        if (target == gameObject.transform && _modelCtrl.Done)
                        {
                            var obj = new GameObject("head");
                            obj.transform.SetParent(_modelCtrl.GetModel().transform);
                            obj.transform.position = gameObject.transform.position + Vector3.up * Height;
                            target = obj.transform;
                        }
                        return target;
                    }
                case 2:
                    {
                        var target = GetMount("body 1");
                        // Same fallback as the head mount, but the new child sits at half Height;
                        // with Height 2 that is 1 unit above the root.
                        if (target == gameObject.transform && _modelCtrl.Done)
                        {
                            var obj = new GameObject("body 1");
                            obj.transform.SetParent(_modelCtrl.GetModel().transform);
                            obj.transform.position = gameObject.transform.position + Vector3.up * Height / 2.0f;
                            target = obj.transform;
                        }
                        return target;
                    }
                case 3: return GetMount("Lhand");
                case 4: return GetMount("Rhand");
                default: return gameObject.transform;
            }
        }
        /// <summary>
        /// Returns null without a gameObject, and the root while no model is loaded or when nothing
        /// matches. Inactive children are searched too, and the first name match in
        /// GetComponentsInChildren order wins.
        /// </summary>
        public override Transform GetMount(string name)
        {
            if (gameObject == null)
            {
                return null;
            }
            if (_modelCtrl.GetModel() == null)
            {
                return gameObject.transform;
            }
            var transforms = _modelCtrl.GetModel().GetComponentsInChildren<Transform>(true);
            foreach (var mountTransform in transforms)
            {
                if (mountTransform.gameObject.name == name)
                {
                    return mountTransform;
                }
            }
            return gameObject.transform;
        }

        /// <summary>
        /// Uses the same search and fallbacks as GetMount(string), but returns the named component
        /// type. The result is null when that object lacks the component.
        /// </summary>
        public override Component GetChildren(string name, string componentTypeName)
        {
            if (gameObject == null)
            {
                return null;
            }

            if (_modelCtrl.GetModel() == null)
            {
                return gameObject.GetComponent(componentTypeName);
            }
            var transforms = _modelCtrl.GetModel().GetComponentsInChildren<Transform>(true);
            foreach (var mountTransform in transforms)
            {
                if (mountTransform.gameObject.name == name)
                {
                    return mountTransform.gameObject.GetComponent(componentTypeName);
                }
            }
            return gameObject.GetComponent(componentTypeName);
        }
        /// <summary>
        /// The uid is the text after the first underscore, so "Role_42" resolves uid 42. "a_b_3"
        /// leaves "b_3", which fails to parse and returns go.transform, as does a uid with no
        /// RoleModel.
        /// </summary>
        public static Transform FindMountTarget(GameObject go, int mount_type)
        {
            var go_name = go.name;
            var splitIndex = go_name.IndexOf('_');
            ulong uid;
            if (splitIndex >= 0 && ulong.TryParse(go_name.Substring(splitIndex + 1), out uid))
            {
                var model = ModelLoadMgr.Instance.GetRender(uid) as RoleModel;
                if (model != null)
                {
                    return model.GetMount(mount_type);
                }
            }
            return go.transform;
        }

        /// <summary>
        /// Unlike the int overload, a parsed uid with no RoleModel returns null here rather than
        /// go.transform.
        /// </summary>
        public static Transform FindMountTarget(GameObject go, string name)
        {
            var go_name = go.name;
            var splitIndex = go_name.IndexOf('_');
            ulong uid;
            if (splitIndex >= 0 && ulong.TryParse(go_name.Substring(splitIndex + 1), out uid))
            {
                var model = ModelLoadMgr.Instance.GetRender(uid) as RoleModel;
                if (model != null)
                {
                    return model.GetMount(name);
                }
                else return null;
            }
            return go.transform;
        }

        /// <summary>
        /// The base update runs before the model controller is ticked. _height, when present, is
        /// then placed RealHeight above Pos.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
            if (_modelCtrl != null)
            {
                _modelCtrl.Update(elapsedTime);
            }

            if (_height != null)
            {
                _height.position = Pos + new Vector3(0, RealHeight, 0);
            }
        }

        /// <summary>
        /// After this, _modelCtrl is null, so Update skips the controller.
        /// </summary>
        public override void Dispose()
        {
            _modelCtrl.Dispose();
            _modelCtrl = null;

            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
            }

            isDispose = true;
        }
        Transform _height;
        public override void OnFinishLoad()
        {
            // Not done means no measuring, no base.OnFinishLoad, no _isLoad and no callback yet.
            if (_modelCtrl == null || !_modelCtrl.Done)
            {
                return;
            }

            //将模型旋转设为0再获取模型半径和高度，否则会有偏移导致高度无法正常匹配
            var rotation = _modelCtrl.GetModel().transform.rotation;
            _modelCtrl.GetModel().transform.rotation = Quaternion.identity;

            // Radius is the larger horizontal half-extent: extents (0.3, 1, 0.5) give 0.5, and
            // size.y of 2 gives Height 2.
            Radius = Mathf.Max(_modelCtrl.Body.GetComponent<Renderer>().bounds.extents.x, _modelCtrl.Body.GetComponent<Renderer>().bounds.extents.z);
            Height = _modelCtrl.Body.GetComponent<Renderer>().bounds.size.y;
            // A zero height is only logged, and loading still completes with Height 0.
            if (_modelCtrl.Body.GetComponent<Renderer>().bounds.size.y == 0)
            {
                global::Zero.TelnoLio.Base.Logger.Warning("model bounds error");
            }

            // The rotation is restored before base.OnFinishLoad runs, so the base sees the model
            // as it was placed.
            _modelCtrl.GetModel().transform.rotation = rotation;
             base.OnFinishLoad();

            _isLoad = true;

            if (_loadcallback != null)
            {
                _loadcallback();
                // Cleared after the call, so each callback fires at most once. One set after
                // loading waits for the next OnFinishLoad.
                _loadcallback = null;
            }
        }
        System.Action _loadcallback;
        /// <summary>
        /// Replaces any pending callback, so only the last one set before loading ends is called.
        /// </summary>
        public void SetCallBack(Action callback) 
        {
            _loadcallback = callback;
        }
        /// <summary>
        /// A null modelData keeps the previous data and starts no load. ReloadTimes resets unless reload
        /// is true.
        /// </summary>
        public override void StartLoad(ModelData modelData, bool reload = false)
        {
            // Clears the disposed flag before any load begins.
            isDispose = false;
            if (modelData != null)
            {
                _rd = modelData;
                _modelCtrl.StartLoad(modelData);
            }

            if (!reload)
            {
                ReloadTimes = 0;
            }
        }

        public override void ReLoad(int loadtime = 0)
        {
            // With the default loadtime 0, the first call raises ReloadTimes to 1 and reloads, and
            // the next call stops. Passing reload true keeps the counter from being reset.
            if (ReloadTimes > loadtime)
            {
                return;
            }
            ReloadTimes++;
            StartLoad(_rd, true);
        }

        /// <summary>
        /// With tell true the failure is reported to ModelLoadMgr.LoadError; with false the pending
        /// ModelCtrl load is cancelled.
        /// </summary>
        public override void LogicStay(bool tell = true)
        {
            if (tell)
            {
                ModelLoadMgr.Instance.LoadError(this);
            }
            else
            {
                _modelCtrl.Cancel();
            }
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Moves by speed units per call along the target's local up, since Translate defaults to
        /// self space. The step is not scaled by time.
        /// </summary>
        public void MoveUp(GameObject target, float speed)
        {
            target.transform.Translate(Vector3.up * speed);
        }
        /// <summary>
        /// Starts a DOTween tween of only the y coordinate over times seconds; targetPos x and z
        /// are ignored.
        /// </summary>
        public void DoMove(GameObject target, Vector3 targetPos, float times)
        {
            target.transform.DOMoveY(targetPos.y, times);
        }
    }
}
