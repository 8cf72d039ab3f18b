/*
 * Renders a single model into an offscreen RenderTexture for display in UI. The constructor places
 * a holder object under the shared root, offset by the camera's index, and builds an orthographic
 * camera. That camera sees only the UI-model layer and draws into a temporary texture sized by the
 * static mode. createModel fills the holder with one model, reused on later calls. setTexture
 * shows the result on a RawImage. destory releases the model, the holder with its camera, and the
 * texture.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Zero.Game.Role;
using Zero.TelnoLio.Base;

namespace Zero.UI
{
    public class UTextureCamera
    {
        public enum UITC_MODE
        {
            UM_NM = 0,  //普通模式256
            UM_HD,      //高清模式512
        };
        private static UITC_MODE _mode = UITC_MODE.UM_NM;
        //设置模式决定显示角色大小，normal模式一切相安无事，高清模式内存会加大
        public static void SetMode(UITC_MODE mode)
        {
            _mode = mode;
            if (_mode == UITC_MODE.UM_HD)
            {
                _size = 512;
            }
            else // UM_NM
            {
                _size = 256;
            }
        }
        //唯一标识
        private uint index;
        //输出纹理
        public RenderTexture cameraTexture;
        //相机GameObject
        public GameObject cameraObj;
        //根节点
        private GameObject Root;
        //孵化的模型
        private BaseModel model;
        //挂载节点
        private GameObject parent;
        //camera
        private Camera camera;
        //展示的大小 根据模式确定，512 or 256
        private static int _size = 512;
            
        public UTextureCamera(uint i, GameObject root)
        {
            index = i;
            Root = root;            
            parent = new GameObject("model" + index);
            parent.transform.parent = Root.transform;
            // Each index gets its own x slot, so index 3 sits at x 300, and the camera under it
            // looks only at that model.
            parent.transform.position = new Vector3(100.0f * index, 10000, 0.29f);
            
            // The camera's culling mask below renders only this layer, so models must carry it to
            // appear.
            UGUITools.SetLayer(Root, LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL));

            InitCamera();
        }

        void InitCamera()
        {
            //分配一块RenderTexture
            cameraTexture = RenderTexture.GetTemporary(_size, _size, 16, RenderTextureFormat.ARGB32);
            cameraObj = new GameObject("model" + index + "-Camera");
            cameraObj.transform.parent = parent.transform;
            camera = cameraObj.AddComponent<Camera>();
            camera.transform.localPosition = new Vector3(-0.14f, 0.29f, 0.29f);
            camera.farClipPlane = 10f;
            // A negative near plane with an orthographic camera takes in depth from -10 to 10
            // around the camera.
            camera.nearClipPlane = -10f;
            camera.transform.rotation = Quaternion.Euler(new Vector3(13.0f, 0f, 0f));
            camera.targetTexture = cameraTexture;
            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.cullingMask = 1 << LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL);
            camera.depth = 3f;
            // fieldOfView has no effect once orthographic is set; orthographicSize 1 frames a view
            // two units high.
            camera.fieldOfView = 40f;
            camera.orthographicSize = 1;
            camera.gameObject.layer = LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL);
            camera.orthographic = true;
            // An alpha of 0 clears to a transparent background, so only the model shows over the
            // UI.
            camera.backgroundColor = new Color(255, 255, 255, 0);
        }

        public Camera getCamera()
        {
            return camera;
        }

        /// <summary>
        /// Only the first call creates the model, so modelType and uid are ignored afterwards.
        /// Every call re-applies the layer, loads rd into the same model and sets its y rotation to
        /// angle (default 180).
        /// </summary>
        public BaseModel createModel(ModelData rd, ulong uid, RenderType modelType, float angle = 180)
        {
            if(model == null)
            {
                //创建模型
                model = ModelLoadMgr.Instance.AddRender(modelType, uid);
                model._canClear = false;
                model.gameObject.transform.parent = parent.transform;
                model.gameObject.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            }
            model.Layer = LayerMask.NameToLayer(Zero.Game.Consts.LayerType.LAYER_UIMODEL);
            model.StartLoad(rd);
            model.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
            return model;
        }

        /// <summary>
        /// The material is shared through UTextureMgr, so it must be set there before this call.
        /// </summary>
        public void setTexture(RawImage texture)
        {
            texture.texture = cameraTexture;
            texture.material = UTextureMgr.Instance.mat;
        }

        /// <summary>
        /// The model is detached from the holder before RemoveRender, so destroying the holder does
        /// not also destroy the model.
        /// </summary>
        public void destory()
        {            
            if (model != null)
            {
                model.gameObject.transform.parent = null;
                ModelLoadMgr.Instance.RemoveRender(model);
                model = null;
            }            
            GameObject.Destroy(parent);
            RenderTexture.ReleaseTemporary(cameraTexture);
        }

        public void SetActive(bool active)
        {
            if(null != parent)
            {
                parent.SetActive(active);
            }
        }

        public bool IsActive()
        {
            if (null != parent)
            {
                return parent.activeSelf;
            }
            return false;
        }
    }
}
