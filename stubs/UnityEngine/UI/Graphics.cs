// Stand-in for the game engine's UI library (UnityEngine.UI): graphics and controls as plain state, nothing drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_Default;
        protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        public static Material defaultGraphicMaterial => s_Default ? s_Default : s_Default = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get => m_Material ? m_Material : defaultGraphicMaterial; set => m_Material = value; }
        public virtual Texture mainTexture => Texture2D.whiteTexture;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer { get { var r = GetComponent<CanvasRenderer>(); return r ? r : gameObject.AddComponent<CanvasRenderer>(); } }
        protected override void Awake() { if (!GetComponent<CanvasRenderer>()) gameObject.AddComponent<CanvasRenderer>(); }
        public virtual void SetAllDirty() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public override Texture mainTexture => sprite && sprite.texture ? sprite.texture : base.mainTexture;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture ? texture : base.mainTexture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Slider : Selectable
    {
        float m_Min, m_Max = 1f, m_Value;
        bool m_Whole;
        public float minValue { get => m_Min; set { m_Min = value; Set(m_Value); } }
        public float maxValue { get => m_Max; set { m_Max = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_Whole; set { m_Whole = value; Set(m_Value); } }
        // Kept within min..max (rounded with wholeNumbers), as the engine does.
        public virtual float value { get => m_Value; set => Set(value); }
        public float normalizedValue { get => Mathf.InverseLerp(m_Min, m_Max, m_Value); set => Set(Mathf.Lerp(m_Min, m_Max, value)); }
        void Set(float v) { v = Mathf.Clamp(v, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max)); m_Value = m_Whole ? Mathf.Round(v) : v; }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
    }

    public class InputField : Selectable
    {
        string m_Text = ""; int m_Caret;
        public Text textComponent { get; set; }
        public int characterLimit { get; set; }
        public string text
        {
            get => m_Text;
            set { var v = value ?? ""; if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit); m_Text = v; m_Caret = Math.Min(m_Caret, v.Length); if (textComponent) textComponent.text = v; }
        }
        public int caretPosition { get => m_Caret; set => m_Caret = Mathf.Clamp(value, 0, m_Text.Length); }
        // Like the engine, the field keeps its caret in a child "<name> Input Caret".
        protected override void OnEnable()
        {
            var n = transform.name + " Input Caret";
            if (transform.Find(n)) return;
            var go = new GameObject(n, typeof(RectTransform), typeof(CanvasRenderer)) { layer = gameObject.layer };
            go.transform.SetParent(transform, false);
        }
    }

    public class VerticalLayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public float spacing { get; set; }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }
}
