// Stand-in for the game engine (UnityEngine): Component, Behaviour and MonoBehaviour (life cycle, coroutines, Invoke).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go is not null ? go.tr : null; } }
        public override string name { get { return go is not null ? go.name : base.name; } set { if (go is not null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return go.GetComponentInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) { return go.GetComponentsInParent(type, includeInactive); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool en = true;

        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled { get { return en && go is not null && go.activeInHierarchy; } }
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
        public void StopCoroutine(Coroutine routine) { if (routine is not null && routine.owner == this) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Coroutine.Running.ToArray()) if (c.owner == this && c.routine == routine) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in Coroutine.Running.ToArray()) if (c.owner == this) c.Stop(); }

        public void Invoke(string methodName, float time) { Engine.Invokes.Add(new Engine.Invocation { mb = this, method = methodName, at = Time.time + time }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invokes.Add(new Engine.Invocation { mb = this, method = methodName, at = Time.time + time, rate = repeatRate, repeat = true });
        }
        public void CancelInvoke() { Engine.Invokes.RemoveAll(i => i.mb == this); }
        public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.mb == this && i.method == methodName); }
    }
}
