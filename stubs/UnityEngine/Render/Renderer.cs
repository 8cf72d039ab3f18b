// Stand-in for the game engine (UnityEngine): renderers, materials and shaders (data only, nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Shared;
        bool m_Instanced;
        // Local-space bounds (set from data); bounds is the world-space box around them.
        public Bounds localBounds { get; set; }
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
        public Material sharedMaterial { get => m_Shared; set => m_Shared = value; }
        // As in the engine, reading material first gives this renderer its own copy.
        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Instanced = true;
                    if (m_Shared != null) m_Shared = new Material(m_Shared) { name = m_Shared.name + " (Instance)" };
                }
                return m_Shared;
            }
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
            // Each built-in name that is not yet registered makes a new Shader, and that shader is
            // then found again only while it is still referenced. Unity keeps one shader object
            // per name.
            return Array.IndexOf(s_Builtin, name) >= 0 ? new Shader { name = name } : null;
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> m_Props;
        Dictionary<string, float> Props => m_Props ??= new Dictionary<string, float>();
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { m_Props = new Dictionary<string, float>(source.Props); shader = source.shader; name = source.name; }
        public Shader shader { get; set; }
        public void SetInt(string n, int v) => Props[n] = v;
        public int GetInt(string n) => (int)(Props.TryGetValue(n, out var f) ? f : 0f);
        internal override Object CloneObject() { var c = (Material)base.CloneObject(); c.m_Props = new Dictionary<string, float>(Props); return c; }
    }
}
