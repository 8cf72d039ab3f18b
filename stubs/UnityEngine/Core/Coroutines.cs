// Stand-in for the game engine (UnityEngine): yield instructions, AsyncOperation and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Waits while keepWaiting is true (it is an IEnumerator, so the scheduler runs it as a nested routine).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        internal MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private int _frame;          // the engine frame in which it last yielded
        private Func<bool> _ready;   // a Coroutine or AsyncOperation

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c._stack.Push(routine);
            Running.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop() { done = true; Running.Remove(this); }

        /// <summary>Resumes the routines whose wait is over.</summary>
        internal static void Run()
        {
            foreach (var c in Running.ToArray())
                if (!c.done && c._frame < Engine.frame && (c._ready == null || c._ready())) c.Advance();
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
                _frame = Engine.frame; _ready = null;
                if (y is IEnumerator) { _stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine c) _ready = () => c.done;
                else if (y is AsyncOperation op) _ready = () => op.isDone;
                return;
            }
        }
    }
}
