// Stand-in for the DOTween tween library (DG.Tweening): tweens run by a hidden "[DOTween]" component each frame with Time.deltaTime.
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // One tweened value: at(start, position in seconds) gives the value to set. The getter, if any, is read when the tween starts.
    public class TweenerCore<T> : Tween
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, float, T> at;
        T start;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, float duration, Func<T, float, T> at, T start)
        {
            this.getter = getter; this.setter = setter; this.duration = Math.Max(0, duration); this.at = at; this.start = start;
        }

        internal override void Startup() { if (getter != null) start = getter(); }
        internal override void Apply(float p) => setter(at(start, p));
    }

    // Manager: created on first use, kept across scene loads; advances every free (not appended) tween once per frame.
    public sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenComponent Ensure()
        {
            if (instance == null)
            {
                tweens.Clear(); // tweens of a world the engine has reset
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }

        internal static T Add<T>(T t) where T : Tween { Ensure(); tweens.Add(t); return t; }

        /// <summary>
        /// Here this only enlarges the list of running tweens, since the stub pools nothing; in
        /// DOTween the two capacities size the tweener and sequence pools.
        /// </summary>
        public void SetCapacity(int tweenersCapacity, int sequencesCapacity)
            => tweens.Capacity = Math.Max(tweens.Capacity, tweenersCapacity + sequencesCapacity);

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray()) if (t.active && !t.nested) t.Step(dt);
            tweens.RemoveAll(t => !t.active || t.nested);
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    // The library's default ease (OutQuad): fast at first, slowing towards the end.
    public static class EaseManager
    {
        public static float Evaluate(float time, float duration)
        {
            if (duration <= 0) return 1;
            float k = Math.Clamp(time / duration, 0, 1);
            return -k * (k - 2);
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only X, Y and Z are defined here; DOTween's AxisConstraint also has None (0) and W (16).
    /// </summary>
    public enum AxisConstraint { X = 2, Y = 4, Z = 8 }

    // A tween plays from creation; it is killed when it completes forwards (auto-kill) or when its target object is destroyed.
    public abstract class Tween
    {
        public object id;
        internal object target;
        internal float duration, position;
        internal bool active = true, playing = true, backwards, started, done, nested;
        TweenCallback onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float position);

        // Moves to a position (seconds), sets the values there; OnComplete runs each time the end is reached.
        internal void Goto(float p)
        {
            if (!started) { started = true; Startup(); }
            position = Math.Clamp(p, 0, duration);
            Apply(position);
            bool was = done;
            done = position >= duration;
            if (done && !was) onComplete?.Invoke();
        }

        internal void Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { Kill(); return; }
            if (!playing) return;
            Goto(position + (backwards ? -dt : dt));
            if (active && playing && AtEnd) { playing = false; if (!backwards) Kill(); }
        }

        bool AtEnd => backwards ? started && position <= 0 : done;

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public void Play() { if (active && !AtEnd) playing = true; }
        public void PlayForward() { if (active) { backwards = false; Play(); } }
        public void PlayBackwards() { if (active) { backwards = true; Play(); } }
        public void Pause() { if (active) playing = false; }
        public void Restart() { if (active) { backwards = false; Goto(0); playing = true; } }
        public bool IsActive() => active;
        public bool IsPlaying() => active && playing;
        public bool IsComplete() => active && done;

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Goto(duration);
            active = playing = false;
            if (this is Sequence s) foreach (Tween t in s.items) t.active = t.playing = false;
        }
    }

    // Appended tweens play one after the other, driven by the sequence.
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        readonly List<float> starts = new List<float>();

        public Sequence Append(Tween t)
        {
            if (t == null || !t.active || t.nested || t == this) return this;
            t.nested = true;
            starts.Add(duration);
            items.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float p)
        {
            for (int i = 0; i < items.Count; i++)
                if (p >= starts[i] || items[i].started) items[i].Goto(p - starts[i]);
        }
    }

    public class DOTween
    {
        /// <summary>
        /// The argument is ignored and only the hidden manager is created; in DOTween it sets
        /// whether tweens are recycled by default.
        /// </summary>
        public static DOTweenComponent Init(bool? recycleAllByDefault) => DOTweenComponent.Ensure();

        public static Sequence Sequence() => DOTweenComponent.Add(new Sequence());

        static TweenerCore<T> Make<T>(DOGetter<T> g, DOSetter<T> s, float d, Func<T, float, T> lerp, T start = default)
            => DOTweenComponent.Add(new TweenerCore<T>(g, s, d, (a, p) => lerp(a, EaseManager.Evaluate(p, d)), start));

        static float L(float a, float b, float k) => a + (b - a) * k;
        static Vector3 V3(Vector3 a, Vector3 b, float k) => new Vector3(L(a.x, b.x, k), L(a.y, b.y, k), L(a.z, b.z, k));
        static int R(int a, int b, float k) => (int)Math.Round(L(a, b, k));
        static float Angle(float a, float b, float k) // shortest way round
        {
            float d = (b - a) % 360;
            return a + (d > 180 ? d - 360 : d < -180 ? d + 360 : d) * k;
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(getter, setter, duration, (a, k) => L(a, endValue, k));

        public static Tween To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => Make(null, setter, duration, (a, k) => L(a, endValue, k), startValue);

        public static Tween To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
        {
            string e = endValue ?? "";
            return Make(getter, setter, duration, (a, k) =>
            {
                a ??= "";
                int n = (int)Math.Round(Math.Max(a.Length, e.Length) * k);
                return e.Substring(0, Math.Min(n, e.Length)) + (a.Length > n ? a.Substring(n) : "");
            });
        }

        public static Tween To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Make(getter, setter, duration, (a, k) => new Vector2(L(a.x, endValue.x, k), L(a.y, endValue.y, k)));

        public static Tween To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Make(getter, setter, duration, (a, k) => V3(a, endValue, k));

        public static Tween To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
            => Make(getter, setter, duration, (a, k) => new Vector4(L(a.x, endValue.x, k), L(a.y, endValue.y, k), L(a.z, endValue.z, k), L(a.w, endValue.w, k)));

        public static Tween To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => Make(getter, setter, duration, (a, k) => new Color(L(a.r, endValue.r, k), L(a.g, endValue.g, k), L(a.b, endValue.b, k), L(a.a, endValue.a, k)));

        // Turns from the start rotation towards the Euler angles endValue, each axis the shortest way.
        public static Tween To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
            => Make(getter, setter, duration, (a, k) =>
            {
                Vector3 s = a.eulerAngles;
                return Quaternion.Euler(Angle(s.x, endValue.x, k), Angle(s.y, endValue.y, k), Angle(s.z, endValue.z, k));
            });

        public static Tween To(DOGetter<Rect> getter, DOSetter<Rect> setter, Rect endValue, float duration)
            => Make(getter, setter, duration, (a, k) => new Rect(L(a.x, endValue.x, k), L(a.y, endValue.y, k), L(a.width, endValue.width, k), L(a.height, endValue.height, k)));

        // The start value is copied, so a setter writing into the same RectOffset does not move the start.
        public static Tween To(DOGetter<RectOffset> getter, DOSetter<RectOffset> setter, RectOffset endValue, float duration)
            => Make(() => { RectOffset r = getter(); return new RectOffset(r.left, r.right, r.top, r.bottom); }, setter, duration,
                (a, k) => new RectOffset(R(a.left, endValue.left, k), R(a.right, endValue.right, k), R(a.top, endValue.top, k), R(a.bottom, endValue.bottom, k)));

        // Passes through each end value in turn, taking durations[i] seconds for part i (eased per part).
        public static Tween ToArray(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] endValues, float[] durations)
        {
            int n = Math.Min(endValues.Length, durations.Length);
            float total = 0;
            for (int i = 0; i < n; i++) total += durations[i];
            return DOTweenComponent.Add(new TweenerCore<Vector3>(getter, setter, total, (a, p) =>
            {
                for (int i = 0; i < n; i++)
                {
                    if (p <= durations[i] || i == n - 1) return V3(a, endValues[i], EaseManager.Evaluate(p, durations[i]));
                    p -= durations[i];
                    a = endValues[i];
                }
                return a;
            }, default));
        }

        // Moves one axis (X, Y or Z) of a Vector3 to endValue; the other axes keep their start values.
        public static Tween ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint)
            => Make(getter, setter, duration, (a, k) => new Vector3(
                axisConstraint == AxisConstraint.X ? L(a.x, endValue, k) : a.x,
                axisConstraint == AxisConstraint.Y ? L(a.y, endValue, k) : a.y,
                axisConstraint == AxisConstraint.Z ? L(a.z, endValue, k) : a.z));
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Takes no snapping argument here, unlike DOTween's DOMove, whose optional snapping flag
        /// rounds each value to a whole number.
        /// </summary>
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
            => On(DOTween.To(() => target.position, v => target.position = v, endValue, duration), target);

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
            => On(DOTween.ToAxis(() => target.position, v => target.position = v, endValue, duration, AxisConstraint.Y), target);

        static Tween On(Tween t, object target) { t.target = target; return t; }
    }
}
