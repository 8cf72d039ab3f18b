// Stand-in for the game engine (UnityEngine): Camera with real projection maths (nothing is drawn).
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        float? m_Aspect;
        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        // The first enabled camera in the scene whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // Pixel size: the target texture's, else the screen's, times the viewport rect.
        public Rect pixelRect
        {
            get
            {
                int w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect { get => m_Aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }
        public void ResetAspect() => m_Aspect = null;

        // Half sizes of the view at depth 1 (perspective; fieldOfView is vertical) or of the view box (orthographic).
        Vector2 Half
        {
            get
            {
                float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                return new Vector2(h * aspect, h);
            }
        }
        Vector3 ToLocal(Vector3 p) => Quaternion.Inverse(transform.rotation) * (p - transform.position);
        Vector3 ToWorld(Vector3 l) => transform.position + transform.rotation * l;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var l = ToLocal(position); var h = Half; float s = orthographic ? 1f : l.z == 0 ? 1e-7f : l.z;
            return new Vector3((l.x / (s * h.x) + 1f) / 2f, (l.y / (s * h.y) + 1f) / 2f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var h = Half; float s = orthographic ? 1f : v.z;
            return ToWorld(new Vector3((v.x * 2f - 1f) * h.x * s, (v.y * 2f - 1f) * h.y * s, v.z));
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        // The ray starts on the near plane.
        public Ray ViewportPointToRay(Vector3 v)
        {
            var h = Half; var d = new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, 1f);
            if (orthographic) return new Ray(ToWorld(new Vector3(d.x, d.y, nearClipPlane)), transform.rotation * Vector3.forward);
            return new Ray(ToWorld(d * nearClipPlane), transform.rotation * d);
        }
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }
}
