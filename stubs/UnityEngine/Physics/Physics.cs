// Stand-in for the game engine (UnityEngine): box colliders and ray/sphere casts against them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        // Distance along the (unit) ray where it first meets the collider.
        internal virtual bool Cast(Ray ray, float radius, float maxDistance, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        static float Dist(Vector3 p, Vector3 h) => new Vector3(Math.Max(Math.Abs(p.x) - h.x, 0), Math.Max(Math.Abs(p.y) - h.y, 0), Math.Max(Math.Abs(p.z) - h.z, 0)).magnitude;
        // In the box's frame (centre, rotation, half sizes scaled by the transform).
        internal override bool Cast(Ray ray, float radius, float maxDistance, out float distance)
        {
            var t = transform; var s = t.lossyScale;
            var iq = Quaternion.Inverse(t.rotation);
            var h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            Vector3 o = iq * (ray.origin - t.position), d = iq * ray.direction;
            distance = 0;
            if (radius <= 0)
            {
                // slab test; a ray starting inside the box does not hit it
                float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > h[i]) return false; continue; }
                    float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i]; if (a > b) (a, b) = (b, a);
                    if (a > t0) t0 = a;
                    t1 = Math.Min(t1, b); if (t0 > t1) return false;
                }
                if (t0 < 0 || t0 > maxDistance) return false;
                distance = t0; return true;
            }
            // sphere sweep: distance from the centre to the box is convex along the ray,
            // so find its minimum, then the first point where it drops to the radius
            float tc = Vector3.Dot(-o, d), R = h.magnitude + radius;
            float lo = Math.Max(0, tc - R), hi = Math.Min(maxDistance, tc + R);
            if (Dist(o, h) <= radius) return true;
            if (lo > hi) return false;
            float a0 = lo, b0 = hi;
            for (int i = 0; i < 80; i++) { float m1 = a0 + (b0 - a0) / 3, m2 = b0 - (b0 - a0) / 3; if (Dist(o + d * m1, h) < Dist(o + d * m2, h)) b0 = m2; else a0 = m1; }
            float tm = (a0 + b0) / 2; if (Dist(o + d * tm, h) > radius) return false;
            float l = lo, r = tm;
            for (int i = 0; i < 60; i++) { float m = (l + r) / 2; if (Dist(o + d * m, h) <= radius) r = m; else l = m; }
            distance = r; return true;
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal float distance;
        internal Vector3 m_Point;
        public Collider collider => m_Collider;
        public Vector3 point => m_Point;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2); // all but "Ignore Raycast"

        static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            var list = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Cast(ray, radius, maxDistance, out float d)) list.Add(new RaycastHit { m_Collider = c, distance = d, m_Point = ray.origin + ray.direction * (d + radius) });
            }
            list.Sort((a, b) => a.distance.CompareTo(b.distance));
            return list;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var l = Cast(ray, 0, maxDistance, layerMask); hitInfo = l.Count > 0 ? l[0] : default; return l.Count > 0;
        }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Cast(ray, Math.Max(radius, 1e-6f), maxDistance, layerMask).ToArray();
    }
}
