/*
 * Base for rendered objects. The constructor builds a root GameObject named from the uid under
 * ModelLoadMgr's shared "_Shelter_" object, plus a child "One" that holds the loaded content.
 * Position and rotation act on the root. Visibility scales "One" to zero instead of deactivating
 * it. A layer change is pushed to every child, and OnFinishLoad applies the stored layer again so
 * content loaded later gets it too. The load, reload, dispose and stall methods only log an error
 * here, so subclasses have to override them. Update recomputes ModelScale from the main camera.
 */
using Assets.Scripts.Zero.Game.Role;
using UnityEngine;
using Zero.TelnoLio.Base;

namespace Assets.Scripts.Zero.Game.Role
{
    /// <summary>
    /// 渲染对象基类
    /// </summary>
    public class BaseModel
    {
        public int ModelType;
        private RenderType _renderType;
        private ulong _uid;
        private string _objectName;
        private GameObject _gameObject;
        private GameObject _oneGameObject;
        /// <summary>
        /// ModelList.ClearRenderByType reads _canClear: when it is false, the model keeps its place
        /// and is not disposed during a clear.
        /// </summary>
        public bool isDispose = false;
        public bool _canClear = true;
        public bool _isLoad;
        public ModelData _rd;
        /// <summary>
        ///刷模型次数 {0：第一次刷  1：刷卡了 2：刷备用模型}
        /// </summary>
        public int ReloadTimes;
        //模型缩放值
        private float _modelScale = 1f;
        private bool _visible = true;
        //渲染层级
        private int _layer;

        private Vector3 _pos = Vector3.zero;
        private Quaternion _rotation = Quaternion.identity;

        /// <summary>
        /// Reading ModelLoadMgr.Instance here creates the manager, and its "_Shelter_" root, if it
        /// does not exist yet.
        /// </summary>
        public BaseModel(ulong uid, string name = "BR", RenderType renderType = RenderType.BaseRender)
        {
            _uid = uid;
            // The uid is appended to the name, so the default "BR" with uid 7 gives "BR7". This
            // also becomes ObName.
            name = name + uid;
            _gameObject = new GameObject(name);
            _gameObject.transform.parent = ModelLoadMgr.Instance.Final.transform;
            _gameObject.transform.position =Vector3.zero;
            _gameObject.transform.localScale = Vector3.one;
            _gameObject.transform.localRotation = Quaternion.identity;

            _oneGameObject = new GameObject("One");
            _oneGameObject.transform.parent = _gameObject.transform;
            _oneGameObject.transform.localPosition = Vector3.zero;
            _oneGameObject.transform.position = Vector3.zero;
            _oneGameObject.transform.localScale = Vector3.one;
            _oneGameObject.transform.localRotation = Quaternion.identity;
            _objectName = name;
            _renderType = renderType;
        }

        //胶囊的半高+胶囊半径 因为目前的使用方式，胶囊的全高还是默认的2
        public virtual float Radius
        {
            get { return 0.5f; }
            set { }
        }

        //胶囊的全高
        public virtual float Height
        {
            get { return 2f; }
            set { }
        }

       public float ModelScale
       {
           get
           {
               return _modelScale;
           }
       }

        /// <summary>
        /// 渲染层级
        /// </summary>
        public RenderType RenderType
        {
            get { return _renderType; }
        }

        /// <summary>
        /// 对象的唯一ID
        /// </summary>
        public ulong UID
        {
            get { return _uid; }
        }

        public string ObName
        {
            get { return _objectName; }
            // Renaming also renames the root GameObject, so the two names stay the same.
            set { _objectName = value; gameObject.name = _objectName; }
        }
        /// <summary>
        /// 根 GameObject
        /// </summary>
        public GameObject gameObject
        {
            get { return _gameObject; }
        }
        /// <summary>
        /// 数据 GameObject
        /// </summary>
        public GameObject oneGameObject
        {
            get { return _oneGameObject; }
        }

        public bool Visible
        {
            get { return _visible; }
            set 
            { 
                _visible = value;
                // Scaling to zero hides the content while its components stay active, and setting
                // true restores scale one.
                oneGameObject.transform.localScale = value ? Vector3.one : Vector3.zero;
            }
        }

        public int Layer
        {
            get { return _layer; }
            set 
            {
                // Setting the same layer again does not walk the children. Objects added since the
                // last change get the layer only through OnFinishLoad.
                if (_layer != value) 
                { 
                    _layer = value;
                    ApplyChildrenLayer(_layer);
                }
            }
        }

        /// <summary>
        /// 位置
        /// </summary>
        public Vector3 Pos
        {
            get
            {                
                // Unity treats a destroyed GameObject as false, so after destruction the last
                // cached position is returned.
                if (gameObject)
                    _pos = gameObject.transform.position;
                return _pos;
            }
            set 
            {
                _pos = value;
                if (gameObject)
                    gameObject.transform.position = value;
            }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public Quaternion Rtt
        {
            get 
            {
                if (gameObject)
                    _rotation = gameObject.transform.rotation;
                return _rotation;
            }
            set 
            {
                _rotation = value;
                if (gameObject)
                    gameObject.transform.rotation = _rotation;
            }
        }

        private void ApplyChildrenLayer(int layer)
        {
            if (null != gameObject)
            {
                gameObject.layer = layer;
                // The true argument includes inactive children, and the result also contains the
                // root's own transform.
                var transArray = gameObject.GetComponentsInChildren<Transform>(true);
                foreach (var item in transArray)
                {
                    item.gameObject.layer = layer;
                }
            }
        }

        public virtual void Update(float elapsedTime)
        {
            if (null != Camera.main)
            {
                // This is the pixel distance between the screen projections of Pos and a point one
                // world unit above it. If the two points land 80 pixels apart, ModelScale is 80.
                _modelScale = (Camera.main.WorldToScreenPoint(Pos) - Camera.main.WorldToScreenPoint(Pos + Vector3.up)).magnitude;
            }
            else
            {
                _modelScale = 1;
            }
        }

        /// <summary>
        /// 获取渲染对象上的关联挂接点Transform
        /// </summary>
        public virtual Transform GetMount(int mount_type)
        {
            // The base version ignores the mount type and returns the root transform.
            return gameObject.transform;
        }
        /// <summary>
        /// 获取挂点
        /// </summary>
        public virtual Transform GetMount(string name)
        {
            return gameObject.transform;
        }

        public virtual Component GetChildren(string name, string componentTypeName)
        {
            // Only the root is searched here, and the name argument is not used.
            return gameObject.GetComponent(componentTypeName);
        }

        /// <summary>
        /// 销毁渲染对象
        /// </summary>
        public virtual void Dispose()
        {
            Logger.Error("BaseModel.Dispose() 没有被override");
        }
        /// <summary>
        /// 从渲染数据开始加载
        /// </summary>
        public virtual void StartLoad(ModelData modelData, bool reload = false)
        {
            Logger.Error("BaseModel.StartLoad(RenderData) 没有被override");
        }
        public virtual void ReLoad(int loadtime = 0)
        {
            Logger.Error("BaseModel.ReLoad() 没有被override");
        }
        /// <summary>
        /// 加载错误停留卡顿
        /// </summary>
        /// <param name="tell">true 表示告诉服务器断线</param>
        public virtual void LogicStay(bool tell = true)
        {
            Logger.Error("BaseModel.LogicStay() 没有被override");
        }
        public virtual void OnFinishLoad()
        {
            // Applies the stored layer again to the whole hierarchy, including children created by
            // the load.
            ApplyChildrenLayer(_layer);
        }
    }

}
