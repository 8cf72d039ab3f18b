// Stand-in for the game engine (UnityEngine): Camera with real projection maths (nothing is drawn).
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Behaviour
    {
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

        // The first enabled camera in the scene whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // Pixel size: the target texture's, else the screen's.
        Vector2 Pixels => targetTexture != null ? new Vector2(targetTexture.width, targetTexture.height) : new Vector2(Screen.width, Screen.height);

        // Half sizes of the view at depth 1 (perspective; fieldOfView is vertical) or of the view box (orthographic).
        Vector2 Half
        {
            get
            {
                float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                var p = Pixels;
                return new Vector2(h * (p.y > 0 ? p.x / p.y : 1f), h);
            }
        }
        Vector3 ToWorld(Vector3 l) => transform.position + transform.rotation * l;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position); var h = Half; float s = orthographic ? 1f : l.z == 0 ? 1e-7f : l.z;
            var p = Pixels; // viewport point, then screen point
            return new Vector3((l.x / (s * h.x) + 1f) / 2f * p.x, (l.y / (s * h.y) + 1f) / 2f * p.y, l.z);
        }
        // The ray starts on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            var p = Pixels; var h = Half;
            var d = new Vector3((position.x / p.x * 2f - 1f) * h.x, (position.y / p.y * 2f - 1f) * h.y, 1f);
            if (orthographic) return new Ray(ToWorld(new Vector3(d.x, d.y, nearClipPlane)), transform.rotation * Vector3.forward);
            return new Ray(ToWorld(d * nearClipPlane), transform.rotation * d);
        }
    }
}
