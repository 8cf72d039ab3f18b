// Stand-in for the game engine (UnityEngine): box colliders and ray/sphere casts against them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        // Distance along the (unit) ray where it first meets the collider, with the hit normal.
        internal virtual bool Cast(Ray ray, float radius, float maxDistance, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.zero; return false; }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Physics.Hit(this, ray, 0, maxDistance, out hitInfo, false);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        // The box in world space: centre, rotation and half sizes (scale taken from the transform).
        void Frame(out Vector3 c, out Quaternion q, out Vector3 h)
        {
            var t = transform; var s = t.lossyScale;
            c = t.TransformPoint(center); q = t.rotation;
            h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
        }
        public override Bounds bounds
        {
            get
            {
                Frame(out var c, out var q, out var h);
                Vector3 ax = q * new Vector3(h.x, 0, 0), ay = q * new Vector3(0, h.y, 0), az = q * new Vector3(0, 0, h.z);
                var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(c, e * 2f);
            }
        }
        static float Dist(Vector3 p, Vector3 h) => new Vector3(Math.Max(Math.Abs(p.x) - h.x, 0), Math.Max(Math.Abs(p.y) - h.y, 0), Math.Max(Math.Abs(p.z) - h.z, 0)).magnitude;
        internal override bool Cast(Ray ray, float radius, float maxDistance, out float distance, out Vector3 normal)
        {
            Frame(out var c, out var q, out var h);
            var iq = Quaternion.Inverse(q);
            Vector3 o = iq * (ray.origin - c), d = iq * ray.direction;
            distance = 0; normal = Vector3.zero;
            if (radius <= 0)
            {
                // slab test; a ray starting inside the box does not hit it
                float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity; int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > h[i]) return false; continue; }
                    float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i]; if (a > b) (a, b) = (b, a);
                    if (a > t0) { t0 = a; axis = i; }
                    t1 = Math.Min(t1, b); if (t0 > t1) return false;
                }
                if (t0 < 0 || t0 > maxDistance) return false;
                var n = Vector3.zero; n[axis] = d[axis] > 0 ? -1 : 1;
                distance = t0; normal = q * n; return true;
            }
            // sphere sweep: distance from the centre to the box is convex along the ray,
            // so find its minimum, then the first point where it drops to the radius
            float tc = Vector3.Dot(-o, d), R = h.magnitude + radius;
            float lo = Math.Max(0, tc - R), hi = Math.Min(maxDistance, tc + R);
            if (Dist(o, h) <= radius) { distance = 0; normal = -ray.direction; return true; }
            if (lo > hi) return false;
            float a0 = lo, b0 = hi;
            for (int i = 0; i < 80; i++) { float m1 = a0 + (b0 - a0) / 3, m2 = b0 - (b0 - a0) / 3; if (Dist(o + d * m1, h) < Dist(o + d * m2, h)) b0 = m2; else a0 = m1; }
            float tm = (a0 + b0) / 2; if (Dist(o + d * tm, h) > radius) return false;
            float l = lo, r = tm;
            for (int i = 0; i < 60; i++) { float m = (l + r) / 2; if (Dist(o + d * m, h) <= radius) r = m; else l = m; }
            distance = r;
            var p = o + d * r; var cp = Vector3.Min(Vector3.Max(p, -h), h);
            normal = (q * (p - cp)).normalized; return true;
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;

        internal static bool Hit(Collider c, Ray ray, float radius, float maxDistance, out RaycastHit hit, bool sphere)
        {
            hit = default;
            if (!c.Cast(ray, radius, maxDistance, out float d, out var n)) return false;
            hit.m_Collider = c; hit.distance = d; hit.normal = n;
            // like the engine, a sphere cast overlapping at the start reports distance 0 and point zero
            hit.point = sphere && d == 0 ? Vector3.zero : ray.GetPoint(d) - n * radius;
            return true;
        }
        static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            var list = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (Hit(c, ray, radius, maxDistance, out var h, radius > 0)) list.Add(h);
            }
            list.Sort((a, b) => a.distance.CompareTo(b.distance));
            return list;
        }
        static bool First(Ray ray, float maxDistance, int layerMask, out RaycastHit hit)
        {
            var l = Cast(ray, 0, maxDistance, layerMask); hit = l.Count > 0 ? l[0] : default; return l.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => First(ray, maxDistance, layerMask, out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => First(ray, maxDistance, layerMask, out _);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => First(new Ray(origin, direction), maxDistance, layerMask, out hitInfo);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Cast(ray, 0, maxDistance, layerMask).ToArray();
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Cast(ray, Math.Max(radius, 1e-6f), maxDistance, layerMask).ToArray();
    }
}
