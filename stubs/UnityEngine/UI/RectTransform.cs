// Stand-in for the game engine (UnityEngine): RectTransform anchor/size maths and the Canvas types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(0.5f, 0.5f);

        // The parent's rect; a root canvas (or a rect with no rect parent) spans the screen.
        Rect ParentRect
        {
            get
            {
                if (parent is RectTransform p) return p.rect;
                return GetComponent<Canvas>() != null ? new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height) : new Rect(0, 0, 0, 0);
            }
        }
        bool IsRootCanvas => !(parent is RectTransform) && GetComponent<Canvas>() != null;
        Vector2 AnchorRef { get { var r = ParentRect; var a = new Vector2(m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x, m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y); return r.position + Vector2.Scale(r.size, a); } }

        public Rect rect
        {
            get
            {
                var s = IsRootCanvas ? new Vector2(Screen.width, Screen.height) : Vector2.Scale(ParentRect.size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
            }
        }
        public Vector2 anchoredPosition
        {
            get { var l = localPosition; return new Vector2(l.x, l.y) - AnchorRef; }
            set { var r = AnchorRef; var l = localPosition; localPosition = new Vector3(r.x + value.x, r.y + value.y, l.z); }
        }
        // Changes keep this rect's anchored position and those of the rects below it, as the engine's layout does.
        void Relayout(Action change)
        {
            var keep = new List<KeyValuePair<RectTransform, Vector2>>();
            void Walk(Transform t) { if (t is RectTransform rt) keep.Add(new KeyValuePair<RectTransform, Vector2>(rt, rt.anchoredPosition)); for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i)); }
            Walk(this);
            change();
            foreach (var k in keep) k.Key.anchoredPosition = k.Value;
        }
        public Vector2 anchorMin { get => m_AnchorMin; set => Relayout(() => m_AnchorMin = value); }
        public Vector2 anchorMax { get => m_AnchorMax; set => Relayout(() => m_AnchorMax = value); }
        public Vector2 sizeDelta { get => m_SizeDelta; set => Relayout(() => m_SizeDelta = value); }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis; var s = m_SizeDelta;
            s[i] = size - ParentRect.size[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            sizeDelta = s;
        }
    }

    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera); }

    /// <summary>
    /// Canvas and CanvasGroup have no members in this stub. Unity's Canvas carries settings such as
    /// renderMode and sortingOrder, and its CanvasGroup carries alpha, interactable and
    /// blocksRaycasts.
    /// </summary>
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour { }

    public class CanvasRenderer : Component
    {
        Material m_Material;
        /// <summary>
        /// This stub ignores the texture argument, unlike Unity, where SetMaterial sets both the
        /// material and the texture the renderer draws with.
        /// </summary>
        public void SetMaterial(Material material, Texture texture) => m_Material = material;
        public Material GetMaterial() => m_Material;
    }
}
