/*
 * Indexes every live model by render type and UID and exposes a lazily created singleton that
 * builds and tracks them. ModelLoadMgr.AddRender picks RoleModel or WeaponModel by type, starts
 * its load, then registers it in ModelList. Lookups go through one type or scan the types in
 * numeric order. ModelList has two removal paths. RemoveRender(BaseModel) queues a ModelRemoveItem
 * that LaterUpdate applies and disposes later, while RemoveRenderAtOnce removes and disposes at
 * once. Queuing lets a removal requested while Update is looping over a sub-dictionary take effect
 * after the loop, since changing a Dictionary during foreach throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zero.TelnoLio.Base;
using Zero.Game.Role;


namespace Assets.Scripts.Zero.Game.Role
{
    /// <summary>
    /// Load request handed to StartLoad. ModelCtrl needs ModelPath and UIPath to be non-null, and
    /// it calls ModelCallBack once with the model's UID after both assets are in place.
    /// </summary>
    public class ModelData
    {
        public string ModelPath;
        public string MatPath;
        public string UIPath;
        public Action<ulong> ModelCallBack;

    }

    public class ModelList
    {
        /// <summary>
        /// 根据渲染的具体类型来归类
        /// 每一值对应着一个子列表
        /// </summary>
        private Dictionary<RenderType, Dictionary<ulong, BaseModel>> _modelList;

        /// <summary>
        /// Scratch list used by ClearRenderByType to hold the models that must survive a clear. It
        /// is emptied after each use.
        /// </summary>
        private List<BaseModel> _localList;

        /// <summary>
        /// Removals waiting to be applied, drained by LaterUpdate.
        /// </summary>
        private List<ModelRemoveItem> _removeList;

        public ModelList()
        {
            _modelList = new Dictionary<RenderType, Dictionary<ulong, BaseModel>>();
            _localList = new List<BaseModel>();
            _removeList = new List<ModelRemoveItem>();
        }

        public void Update(float deltaTime)
        {
            // Walks render types 0 to 2 only; Update skips any type at or above AllRender.
            for (int i = 0; i < (int)RenderType.AllRender; i++)
            {
                Update((RenderType)i,deltaTime);
            }
        }

        private void Update(RenderType renderType,float deltaTime)
        {
            if (RenderType.AllRender > renderType)
            {
                Dictionary<ulong, BaseModel> baseModelTerm = null;
                if (_modelList.TryGetValue(renderType, out baseModelTerm))
                {
                    foreach (var baseModel in baseModelTerm.Values)
                    {
                        baseModel.Update(deltaTime);
                    }
                }
            }
        }

        public void LaterUpdate()
        {
            for (int i = 0; i < _removeList.Count; i++)
            {
                // Each queued item is removed from its type's sub-dictionary and then disposed.
                RemoveRender(_removeList[i]);
            }
            _removeList.Clear();
        }

        /// <summary>
        /// 增加渲染节点
        /// </summary>
        public void AddRender(BaseModel baseModel)
        {
            RenderType renderType = baseModel.RenderType;
            Dictionary<ulong,BaseModel> term=null;
            if (_modelList.TryGetValue(renderType, out term))
            {
                // Dictionary.Add throws ArgumentException if this UID is already registered under
                // the same type. The same UID can still exist under a different type.
                term.Add(baseModel.UID, baseModel);
            }
            else
            {
                term = new Dictionary<ulong, BaseModel>();
                _modelList.Add(renderType, term);
                term.Add(baseModel.UID, baseModel);
            }
        }

        /// <summary>
        /// 删除渲染节点
        /// </summary>
        private bool RemoveRender(ModelRemoveItem removeItem)
        {
            // The type's sub-dictionary must already exist, because the indexer throws
            // KeyNotFoundException otherwise.
            _modelList[removeItem.renderType].Remove(removeItem.UID);
            removeItem.baseModel.Dispose();
            return true;
        }

        public bool RemoveRenderAtOnce(BaseModel baseModel)
        {
            if (baseModel == null)
                return false;
            ModelRemoveItem removeItem = new ModelRemoveItem(baseModel, baseModel.RenderType, baseModel.UID);
            return RemoveRender(removeItem);
        }

        public bool RemoveRender(BaseModel baseModel)
        {
            if (baseModel != null)
            {
                RenderType renderType = baseModel.RenderType;
                Dictionary<ulong, BaseModel> term = null;
                //renderType类型存在
                if (_modelList.TryGetValue(renderType, out term))
                {
                    BaseModel model = null;
                    //删除的对象存在
                    if (term.TryGetValue(baseModel.UID, out model))
                    {
                        // Only queued here. GetRender still finds the model until the next
                        // LaterUpdate.
                        _removeList.Add(new ModelRemoveItem(baseModel, renderType, baseModel.UID));
                        return true;
                    }
                    //renderType存在，去删除的对象不存在
                    else
                    {
                        return false;
                    }
                }
                //renderType不存在
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// A type at or above AllRender means searching every type by UID.
        /// </summary>
        public bool RemoveRender(RenderType renderType, ulong uid)
        {
            if (renderType < RenderType.AllRender)
            {
                BaseModel baseModel = null;
                if (GetRender(renderType, uid, out baseModel))
                {
                    return RemoveRender(baseModel);
                }
                return false;
            }

            // Any type at or above AllRender falls through to a search by UID alone.
            return RemoveRender(uid);
        }

        public bool RemoveRender(ulong uid)
        {
            BaseModel baseModel = null;
            if (GetRender(uid, out baseModel))
            {
                return RemoveRender(baseModel);
            }
            return false;
        }

        /// <summary>
        /// 根据renderType和拥有该渲染对象的对象身份ID
        /// 来获取该渲染类型中的具体实例对象
        /// </summary>
        public bool GetRender(RenderType renderType, ulong uid,out BaseModel baseModel)
        {
            Dictionary<ulong, BaseModel> term = null;
            if (_modelList.TryGetValue(renderType,out term))
            {
                // On a miss, TryGetValue sets baseModel to null.
                return term.TryGetValue(uid, out baseModel);
            }
            baseModel = null;
            return false;
            
        }

        public BaseModel GetRender(RenderType renderType, ulong uid)
        {
            BaseModel baseModelTem = null;
            if (renderType < RenderType.AllRender)
            {
                // Returns null when no model matches.
                GetRender(renderType, uid, out baseModelTem);
            }
            else
            {
                GetRender(uid,out baseModelTem);
            }

            return baseModelTem;
        }

        public bool GetRender(ulong uid,out BaseModel baseModel)
        {
            bool success = false;
            baseModel = null;
            for (int i = 0; i < (int)RenderType.AllRender; i++)
            {
                // Returns the first match in numeric type order. If one UID is registered under
                // two types, the type with the smaller value wins.
                success = success || GetRender((RenderType)i, uid,out baseModel);
                if (success)
                {
                    return success;
                }
            }
            return false;
        }

        public BaseModel GetRender(ulong uid)
        {
            BaseModel baseModelTem = null;
            GetRender(uid, out baseModelTem);
            return baseModelTem;
        }

        public bool ClearRenderByType(RenderType renderType)
        {
            //RenderType.AllRender 代表清空全部对象
            if (renderType < RenderType.AllRender)
            {
                Dictionary<ulong, BaseModel> term = null;
                if (_modelList.TryGetValue(renderType, out term))
                {
                    // Models that cannot be cleared are set aside, the sub-dictionary is emptied,
                    // and they are added back. Removing them while looping over Values would
                    // throw.
                    foreach (var baseModel in term.Values)
                    {
                        //如果该模型不能被释放
                        if (baseModel._canClear)
                        {
                            baseModel.Dispose();
                        }
                        else
                        {
                            _localList.Add(baseModel);
                        }
                    }
                    // The type key stays in place with an empty or rebuilt sub-dictionary, so
                    // GetCount for that type returns the survivors, or 0.
                    _modelList[renderType].Clear();
                    for (int i = 0; i < _localList.Count; i++)
                    {
                        _modelList[renderType].Add(_localList[i].UID, _localList[i]);
                    }
                    _localList.Clear();

                    return true;
                }
                return false;
            }
            else
            {
                return ClearAll();
            }
        }

        public bool ClearAll()
        {
            for (int i = 0; i < (int)RenderType.AllRender; i++)
            {
                // Only types below AllRender are passed, so ClearRenderByType never calls back
                // into ClearAll.
                ClearRenderByType((RenderType)i);
            }
            return true;
        }

        public int GetCount(RenderType renderType)
        {
            Dictionary<ulong, BaseModel> term = null;
            if (_modelList.TryGetValue(renderType, out term))
            {
                return term.Count;
            }
            return 0;
        }

        public int GetCount()
        {
            int count = 0;
            for (int i = 0; i < (int)RenderType.AllRender; i++)
            {
                count += GetCount((RenderType)i);
            }
            return count;
        }

    }

    /// <summary>
    /// 模型删除节点
    /// </summary>
    public class ModelRemoveItem
    {
        public RenderType renderType;
        public ulong UID;
        public BaseModel baseModel;

        public ModelRemoveItem(BaseModel baseModel, RenderType renderType, ulong uid)
        {
            this.renderType = renderType;
            this.baseModel = baseModel;
            UID = uid;
        }
    }

    public class ModelLoadMgr
    {
        private static ModelLoadMgr _instance;

        private readonly ModelList _modelList;

        private ModelLoadMgr()
        {
            // Assigns the instance from inside the constructor as well, so Instance returns this
            // object before the getter's own assignment runs.
            _instance = this;
            _modelList = new ModelList();
            // Creates the "_Shelter_" root that every BaseModel constructor parents its root
            // object under.
            InitFinalObject();
        }

        public static ModelLoadMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ModelLoadMgr();
                }
                return _instance;
            }
        }

        public GameObject Final { get; private set; }

        public static void Update(float deltaTime)
        {
            // Runs every registered model's Update. Deferred removals wait for LaterUpdate.
            Instance._modelList.Update(deltaTime);
        }

        public static void LaterUpdate()
        {
            Instance._modelList.LaterUpdate();
        }

        private void InitFinalObject()
        {
            Final = new GameObject("_Shelter_");
            Final.transform.position = Vector3.zero;
            Final.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 数据层面初始化
        /// </summary>
        public void Init()
        {
            // Clears every type, and models with _canClear false survive.
            ClearAll();
        }

        /// <summary>
        /// 增加渲染对象 
        /// </summary>
        /// <param name="renderType">渲染类型</param>
        /// <param name="modelData">模型信息</param>
        public BaseModel AddRender(RenderType renderType, ulong uid, ModelData modelData = null)
        {
            BaseModel model;

            // Any other type returns null without creating or registering a model.
            switch (renderType)
            {
                case RenderType.RoleRender:
                    model = new RoleModel(uid);
                    break;
                case RenderType.WeaponRender:
                    model = new WeaponModel(uid);
                    break;
                default:
                    return null;
            }
            model.ModelType = (int)renderType;
            // The load starts before the model is registered. A duplicate UID within the type
            // makes the registration throw after the model is already built.
            model.StartLoad(modelData, false);
            _modelList.AddRender(model);
            return model;
        }

        public BaseModel LoadRender(ulong uid, ModelData modelData)
        {
            if (modelData != null)
            {
                BaseModel baseModel;
                // On a miss, baseModel comes back null, and that null is returned.
                if (_modelList.GetRender(uid,out baseModel))
                {
                    baseModel.StartLoad(modelData);
                }
                return baseModel;
            }
            return null;
        }

        public void LoadRender(BaseModel baseModel, ModelData modelData)
        {
            if (modelData != null && baseModel != null)
            {
                 baseModel.StartLoad(modelData);
            }
        }

        /// <summary>
        /// 给予加载错误，重加载本体模型
        /// </summary>
        public BaseModel Reload(ulong uid, int reloadTimes = 0)
        {
            BaseModel baseModel;
            if (_modelList.GetRender(uid, out baseModel))
            {
                baseModel.ReLoad(reloadTimes);
            }
            return baseModel;
        }

        public void Reload(BaseModel baseModel, int reloadTimes = 0)
        {
            if (baseModel != null)
            {
                baseModel.ReLoad(reloadTimes);
            }
        }

        public void LoadError(BaseModel baseModel)
        {
            // Passes false. ModelCtrl's failure paths call LogicStay with the default true.
            baseModel.LogicStay(false);
        }

        /// <summary>
        /// 删除渲染节点
        /// </summary>
        public bool RemoveRender(RenderType renderType, ulong uid)
        {
            // Removes at once instead of queuing. If the lookup finds nothing, the null makes this
            // return false.
            return _modelList.RemoveRenderAtOnce(_modelList.GetRender(renderType, uid));
        }

        public bool RemoveRender(BaseModel baseModel)
        {
            return _modelList.RemoveRenderAtOnce(baseModel);
        }

        /// <summary>
        /// 删除某一渲染类型的全部渲染节点
        /// </summary>
        public bool ClearRenderByType(RenderType renderType)
        {
            // Models with _canClear false are kept.
            return _modelList.ClearRenderByType(renderType);
        }

        /// <summary>
        /// 删除所有渲染节点
        /// </summary>
        public bool ClearAll()
        {
            return _modelList.ClearAll();
        }

        public int GetCount(RenderType renderType)
        {
            return _modelList.GetCount(renderType);
        }

        public int GetCount()
        {
            return _modelList.GetCount();
        }

        public BaseModel GetRender(ulong uid)
        {
            return _modelList.GetRender(uid);
        }


    }
}
