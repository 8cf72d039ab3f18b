// Stand-in for the game engine (UnityEngine): GameObject (components, activity, layer, tag, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal Transform tr;
        // act: own active flag; isAsset: a prefab (outside the scene); ddol: kept across scene loads (read on roots).
        [NonSerialized] internal bool act = true, isAsset, ddol;
        private string _tag = "Untagged";

        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components) : this(name, components.LastOrDefault(t => typeof(Transform).IsAssignableFrom(t)), Engine.assetDepth > 0)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Type transformType, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = (Transform)Engine.Create(transformType ?? typeof(Transform));
            tr.go = this;
            comps.Add(tr);
            if (!asset) Engine.Objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored as the layer here, while Unity reports an error for a layer outside
        /// the range 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any string is accepted here and null becomes "Untagged", while Unity throws for a tag
        /// that is not defined in the project.
        /// </summary>
        public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return _tag == tag; }
        public bool activeSelf { get { return act; } }
        public bool activeInHierarchy { get { return act && (tr.parentT is null || tr.parentT.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (act == value) return;
            bool was = activeInHierarchy;
            act = value;
            if (!isAsset && was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType is null) throw new ArgumentNullException("componentType");
            if (typeof(Transform).IsAssignableFrom(componentType))
                return componentType.IsInstanceOfType(tr) ? null : tr.ReplaceWith(componentType);
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 is not null && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            Component c;
            try { c = (Component)Engine.Create(componentType); }
            catch (Exception e) { Debug.LogError("AddComponent: cannot create " + componentType + ": " + e.Message); return null; }
            c.go = this;
            comps.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T) return (T)(object)c; return default(T); }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
        /// <summary>By class name (or full name) of the component's type or a base type.</summary>
        public Component GetComponent(string type)
        {
            foreach (var c in comps)
                for (Type t = c.GetType(); t is not null && t != typeof(Component); t = t.BaseType)
                    if (t.Name == type || t.FullName == type) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Down(includeInactive).SelectMany(g => g.comps.ToArray()).OfType<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Down(includeInactive).SelectMany(g => g.comps.ToArray()).Where(type.IsInstanceOfType).ToArray(); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) { return Up(includeInactive).SelectMany(g => g.comps.ToArray()).Where(type.IsInstanceOfType).ToArray(); }

        /// <summary>This object and its descendants, depth first; inactive ones only if asked.</summary>
        internal List<GameObject> Down(bool includeInactive)
        {
            var list = new List<GameObject>();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, list);
            return list;
        }
        private static void Collect(GameObject g, bool inactive, List<GameObject> list)
        {
            list.Add(g);
            foreach (var c in g.tr.children.ToArray()) if (inactive || c.go.act) Collect(c.go, inactive, list);
        }
        private IEnumerable<GameObject> Up(bool includeInactive)
        {
            for (Transform t = tr; t is not null; t = t.parentT)
                if (includeInactive || t.go.activeInHierarchy) yield return t.go;
        }

        public void SendMessage(string methodName, object value = null) { Engine.Message(this, methodName, value); }

        /// <summary>An active scene object by name, or by path "A/B/C" (a leading "/" asks for a root A).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] segs = name.Trim('/').Split('/');
            foreach (var go in Engine.Objects.ToArray())
            {
                if (!go || go.name != segs[segs.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.tr;
                bool ok = true;
                for (int i = segs.Length - 2; i >= 0 && ok; i--) { t = t.parentT; ok = t is not null && t.name == segs[i]; }
                if (ok && (!name.StartsWith("/") || t.parentT is null)) return go;
            }
            return null;
        }
    }
}
