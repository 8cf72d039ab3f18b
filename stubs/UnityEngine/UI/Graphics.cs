// Stand-in for the game engine's UI library (UnityEngine.UI): graphics and controls as plain state, nothing drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : MonoBehaviour
    {
        static Material s_Default;
        Material m_Material;
        public static Material defaultGraphicMaterial => s_Default ? s_Default : s_Default = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
        public Material material { get => m_Material ? m_Material : defaultGraphicMaterial; set => m_Material = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        float m_Value;
        // Kept within 0..1 (the engine's default range).
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class ToggleGroup : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        // Like the engine, the field keeps its caret in a child "<name> Input Caret".
        void OnEnable()
        {
            var n = transform.name + " Input Caret";
            if (transform.Find(n)) return;
            var go = new GameObject(n, typeof(RectTransform), typeof(CanvasRenderer)) { layer = gameObject.layer };
            go.transform.SetParent(transform, false);
        }
    }

    public class VerticalLayoutGroup : MonoBehaviour { }

    public class ContentSizeFitter : MonoBehaviour { }
}
