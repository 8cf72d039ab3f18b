// Stand-in for the game engine (UnityEngine): yield instructions, AsyncOperation and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Waits while keepWaiting is true (it is an IEnumerator, so the scheduler runs it as a nested routine).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal void Complete() { progress = 1f; isDone = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Frame, EndOfFrame }
        internal static readonly List<Coroutine> Running = new List<Coroutine>();
        private static readonly Dictionary<Type, PropertyInfo> DoneProps = new Dictionary<Type, PropertyInfo>();

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private Phase _phase;
        private int _frame;          // the engine frame in which it last yielded
        private float _until = -1f;  // WaitForSeconds: resume at this Time.time
        private Func<bool> _ready;   // a Coroutine, AsyncOperation or anything with isDone

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            c._stack.Push(routine);
            Running.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop() { done = true; Running.Remove(this); }

        /// <summary>Resumes the routines waiting in this phase whose wait is over.</summary>
        internal static void Run(Phase phase)
        {
            foreach (var c in Running.ToArray())
            {
                if (c.done || c._phase != phase) continue;
                if (phase == Phase.Frame && (c._frame >= Engine.frame || (c._until >= 0 && Time.time < c._until) || (c._ready != null && !c._ready()))) continue;
                c.Advance();
            }
        }

        private void Advance()
        {
            while (!done)
            {
                if (!owner || !owner.gameObject.activeInHierarchy) { Stop(); return; }
                IEnumerator e = _stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = e.Current;
                _phase = Phase.Frame; _frame = Engine.frame; _until = -1f; _ready = null;
                if (y is IEnumerator) { _stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) _until = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) _phase = Phase.EndOfFrame;
                else if (y is Coroutine) { var c = (Coroutine)y; _ready = () => c.done; }
                else if (y != null)
                {
                    PropertyInfo p;
                    lock (DoneProps)
                        if (!DoneProps.TryGetValue(y.GetType(), out p))
                            DoneProps[y.GetType()] = p = y.GetType().GetProperty("isDone", typeof(bool));
                    if (p != null) _ready = () => (bool)p.GetValue(y);
                }
                return;
            }
        }
    }
}
