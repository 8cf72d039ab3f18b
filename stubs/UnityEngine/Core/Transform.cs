// Stand-in for the game engine (UnityEngine): Transform (hierarchy and local/world position, rotation and scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        // Local position, rotation and scale: the state everything else is computed from.
        [NonSerialized] internal Vector3 lp;
        [NonSerialized] internal Quaternion lr = Quaternion.identity;
        [NonSerialized] internal Vector3 ls = Vector3.one;

        protected Transform() { }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentT is not null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public bool IsChildOf(Transform parent) { for (Transform t = this; t is not null; t = t.parentT) if (t == parent) return true; return false; }

        /// <summary>A descendant by path "a/b/c", each part a direct child by name (inactive ones too).</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == seg) { next = c; break; }
                if ((t = next) is null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == parentT) return;
            if (p is not null && p.IsChildOf(this)) { Debug.LogError("SetParent: " + name + " cannot be a child of its own descendant " + p.name); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            bool ddol = root.go.ddol;
            if (parentT is not null) parentT.children.Remove(this);
            parentT = p;
            if (p is not null) p.children.Add(this);
            else go.ddol = ddol; // stays in the scene of its old root
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p is null ? ws : Div(ws, p.lossyScale);
            }
            if (!go.isAsset && was != go.activeInHierarchy) Engine.Activate(go, !was);
        }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return parentT is null ? lp : parentT.TransformPoint(lp); }
            set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT is null ? lr : parentT.rotation * lr; }
            set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
        /// <summary>
        /// Read-only here, while Unity's Transform.forward can also be set to turn the object.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = lp + lr * Vector3.Scale(ls, p);
            return parentT is null ? q : parentT.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT is null ? p : parentT.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (q - lp), ls);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        private static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        /// <summary>AddComponent of a Transform subtype (RectTransform): a new transform takes this one's place.</summary>
        internal Transform ReplaceWith(Type type)
        {
            var n = (Transform)Engine.Create(type);
            n.go = go; n.lp = lp; n.lr = lr; n.ls = ls; n.parentT = parentT; n.children = children;
            foreach (var c in children) c.parentT = n;
            if (parentT is not null) parentT.children[parentT.children.IndexOf(this)] = n;
            go.comps[0] = n;
            go.tr = n;
            children = new List<Transform>();
            parentT = null;
            destroyed = true;
            return n;
        }
    }
}
