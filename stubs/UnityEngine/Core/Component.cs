// Stand-in for the game engine (UnityEngine): Component, Behaviour and MonoBehaviour (life cycle, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go is not null ? go.tr : null; } }
        public override string name { get { return go is not null ? go.name : base.name; } set { if (go is not null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool en = true;

        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; Engine.EnabledChanged(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; started: Start ran; onEnabled: OnEnable ran without a later OnDisable.
        [NonSerialized] internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null) throw new ArgumentNullException("routine");
            if (!go || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }
        public void StopAllCoroutines() { foreach (var c in Coroutine.Running.ToArray()) if (c.owner == this) c.Stop(); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A repeatRate of zero or less acts here as a one-shot Invoke, whereas Unity's
            // InvokeRepeating rejects such a rate with an error.
            Engine.Invokes.Add(new Engine.Invocation { mb = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.mb == this && i.method == methodName); }
    }
}
