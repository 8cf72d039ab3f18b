// Stand-in for the game engine (UnityEngine): renderers, materials and shaders (data only, nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Shared = new Material[0];
        bool m_Instanced;
        public bool enabled { get; set; } = true;
        // Local-space bounds (set from data); bounds is the world-space box around them.
        public Bounds localBounds { get; set; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Bounds bounds
        {
            get
            {
                var t = transform; Vector3 c = localBounds.center, e = localBounds.extents;
                var b = new Bounds(t.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
                return b;
            }
        }
        public Material sharedMaterial { get => m_Shared.Length > 0 ? m_Shared[0] : null; set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])m_Shared.Clone(); set => m_Shared = value != null ? (Material[])value.Clone() : new Material[0]; }
        // As in the engine, reading material(s) first gives this renderer its own copies.
        public Material material { get { var m = materials; return m.Length > 0 ? m[0] : null; } set => sharedMaterial = value; }
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Instanced = true;
                    for (int i = 0; i < m_Shared.Length; i++)
                        if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]) { name = m_Shared[i].name + " (Instance)" };
                }
                return sharedMaterials;
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly List<WeakReference<Shader>> s_All = new List<WeakReference<Shader>>();
        static readonly string[] s_Builtin = { "UI/Default", "Sprites/Default", "Standard", "Diffuse" };
        Shader() { lock (s_All) s_All.Add(new WeakReference<Shader>(this)); }
        // Over the shaders made so far (bundle placeholders...), then the engine's built-in names.
        public static Shader Find(string name)
        {
            lock (s_All)
            {
                s_All.RemoveAll(w => !w.TryGetTarget(out var s) || !s);
                foreach (var w in s_All) if (w.TryGetTarget(out var s) && s.name == name) return s;
            }
            return Array.IndexOf(s_Builtin, name) >= 0 ? new Shader { name = name } : null;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props;
        Dictionary<string, object> Props => m_Props ??= new Dictionary<string, object>();
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }
        public Shader shader { get; set; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        object Get(string n) => Props.TryGetValue(n, out var v) ? v : null;
        public bool HasProperty(string n) => Props.ContainsKey(n);
        public void SetTexture(string n, Texture v) => Props[n] = v;
        public Texture GetTexture(string n) => Get(n) as Texture;
        public void SetColor(string n, Color v) => Props[n] = v;
        public Color GetColor(string n) => Get(n) is Color c ? c : Color.white;
        public void SetFloat(string n, float v) => Props[n] = v;
        public float GetFloat(string n) => Get(n) is float f ? f : 0f;
        public void SetInt(string n, int v) => Props[n] = (float)v;
        public int GetInt(string n) => (int)GetFloat(n);
        public void CopyPropertiesFromMaterial(Material m) => m_Props = new Dictionary<string, object>(m.Props);
        internal override Object CloneObject() { var c = (Material)base.CloneObject(); c.CopyPropertiesFromMaterial(this); return c; }
    }
}
