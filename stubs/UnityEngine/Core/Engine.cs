// Stand-in for the game engine (UnityEngine): the host API (Engine) and the frame loop, life cycle, destruction, messages and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour mb; public string method; public float at, rate; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();        // live scene objects
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>(); // their scripts
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly Stopwatch Clock = Stopwatch.StartNew();
        internal static int assetDepth, frame, mainThread = Thread.CurrentThread.ManagedThreadId;
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly List<Action> Posted = new List<Action>();
        private static readonly List<Object> Doomed = new List<Object>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> Methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();

        /// <summary>Drops every object (no callbacks), scenes, time, input and posted actions; sets the paths and reads the layer table.</summary>
        public static void Reset(string dataPath, string persistentDataPath)
        {
            foreach (var go in Objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            Objects.Clear(); Behaviours.Clear(); Invokes.Clear(); Coroutine.Running.Clear(); Scenes.Clear(); Doomed.Clear();
            lock (Posted) Posted.Clear();
            assetDepth = 0;
            mainThread = Thread.CurrentThread.ManagedThreadId;
            Time.Reset();
            Input.Reset();
            Clock.Restart();
            Application.dataPath = dataPath;
            Application.streamingAssetsPath = dataPath + "/StreamingAssets";
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
            LayerMask.Load(Path.Combine(dataPath, "Layers.txt"));
        }

        /// <summary>SceneManager.LoadSceneAsync(name) drops the scene objects not kept by DontDestroyOnLoad, then calls build.</summary>
        public static void RegisterScene(string name, Action build) { Scenes[name] = build; }

        /// <summary>One frame.</summary>
        public static void Step(float deltaTime = 1f / 30)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Action[] actions;
            lock (Posted) { actions = Posted.ToArray(); Posted.Clear(); }
            foreach (var a in actions) Guard(a);
            Input.NextFrame();
            for (int pass = 0; pass < 4 && Behaviours.Any(StartDue); pass++)
                foreach (var mb in Behaviours.ToArray())
                    if (StartDue(mb))
                    {
                        mb.started = true;
                        var r = Call(mb, "Start") as IEnumerator;
                        if (r is not null) mb.StartCoroutine(r);
                    }
            Time.deltaTime = Time.fixedDeltaTime;
            // FixedUpdate runs exactly once per Step whatever deltaTime is, with deltaTime set to
            // fixedDeltaTime while it runs; Unity instead runs it zero or more times per frame,
            // according to the time accumulated against the fixed step.
            Broadcast("FixedUpdate");
            Time.deltaTime = deltaTime;
            Broadcast("Update");
            foreach (var i in Invokes.ToArray())
            {
                if (!Invokes.Contains(i) || Time.time < i.at) continue;
                if (!i.mb) { Invokes.Remove(i); continue; }
                if (i.rate > 0) i.at += i.rate; else Invokes.Remove(i);
                if (Find(i.mb.GetType(), i.method).Any(m => m.GetParameters().Length == 0)) Call(i.mb, i.method);
                else Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.method + " couldn't be called.");
            }
            Coroutine.Run();
            Broadcast("LateUpdate");
            for (int guard = 0; guard < 8 && Doomed.Count > 0; guard++)
            {
                var due = Doomed.ToArray();
                Doomed.Clear();
                foreach (var d in due) if (d) DestroyNow(d);
            }
            Behaviours.RemoveAll(b => b.destroyed);
            Time.time += Time.deltaTime;
        }
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

        /// <summary>Runs a on the main thread at the start of the next Step (callable from any thread).</summary>
        public static void Post(Action a) { lock (Posted) Posted.Add(a); }

        /// <summary>The application quits: every object is destroyed (OnDisable, OnDestroy).</summary>
        public static void Quit()
        {
            // Only OnDisable and OnDestroy are sent here, through each scene root and its subtree;
            // Unity also sends OnApplicationQuit to the scripts before it tears the scene down,
            // and this stub never calls it.
            foreach (var go in Objects.ToArray()) if (go && go.tr.parentT is null) DestroyNow(go);
            Doomed.Clear(); Invokes.Clear(); Coroutine.Running.Clear();
        }

        public static void PressKey(KeyCode k) { Input.Press(k); }
        public static void AddTouch(Vector2 pos, TouchPhase phase, int fingerId = 0) { Input.AddTouch(pos, phase, fingerId); }
        public static void SetScreenSize(int w, int h) { Screen.width = w; Screen.height = h; }

        /// <summary>While open, new GameObjects are assets (prefabs): outside the scene, no life cycle.</summary>
        public static IDisposable AssetScope() { assetDepth++; return new Scope(); }
        private sealed class Scope : IDisposable
        {
            private bool _done;
            public void Dispose() { if (!_done) { _done = true; assetDepth--; } }
        }

        // ---- scenes ----
        internal static AsyncOperation LoadScene(string name)
        {
            Action build;
            if (name is null || !Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            Post(() =>
            {
                foreach (var go in Objects.ToArray()) if (go && go.tr.parentT is null && !go.ddol) DestroyNow(go);
                try { build(); } finally { op.isDone = true; }
            });
            return op;
        }

        // ---- life cycle ----
        internal static object Create(Type t) { return Activator.CreateInstance(t, true); }

        private static bool StartDue(MonoBehaviour mb) { return !mb.started && mb.awoken && mb.en && !mb.destroyed && mb.go.activeInHierarchy; }

        private static void Broadcast(string message)
        {
            foreach (var mb in Behaviours.ToArray())
                if (mb.started && mb.en && !mb.destroyed && mb.go.activeInHierarchy && Find(mb.GetType(), message).Length > 0) Call(mb, message);
        }

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb is null || c.go.isAsset) return;
            Behaviours.Add(mb);
            if (c.go.activeInHierarchy) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.en && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
        }

        /// <summary>go's activeInHierarchy turned on or off: Awake/OnEnable or OnDisable (and coroutines stop) below it.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            foreach (var g in go.Down(!on))
            {
                foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (on) Wake(mb);
                    else { Sleep(mb); foreach (var c in Coroutine.Running.ToArray()) if (c.owner == mb) c.Stop(); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb is null || mb.go is null || mb.go.isAsset || !mb.awoken || !mb.go.activeInHierarchy) return;
            if (b.en) Wake(mb); else Sleep(mb);
        }

        // ---- destruction ----
        internal static void DestroyLater(Object o) { Doomed.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var comp = o as Component;
            if (go is null && comp is null) { o.destroyed = true; return; }
            if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (comp is not null)
            {
                var mb = comp as MonoBehaviour;
                comp.destroyed = true;
                if (mb is not null && !comp.go.isAsset && mb.awoken)
                {
                    Sleep(mb);
                    Call(mb, "OnDestroy");
                }
                comp.go.comps.Remove(comp);
                Forget(comp);
                return;
            }
            var tree = go.Down(true);
            if (!go.isAsset) foreach (var g in tree) foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray()) Sleep(mb);
            foreach (var g in tree) g.destroyed = true;
            foreach (var g in tree)
                foreach (var c in g.comps.ToArray())
                {
                    c.destroyed = true;
                    var mb = c as MonoBehaviour;
                    if (mb is not null && !g.isAsset && mb.awoken) Call(mb, "OnDestroy");
                    Forget(c);
                }
            if (go.tr.parentT is not null) go.tr.parentT.children.Remove(go.tr);
            foreach (var g in tree) Objects.Remove(g);
        }

        private static void Forget(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb is null) return;
            foreach (var co in Coroutine.Running.ToArray()) if (co.owner == mb) co.Stop();
            Invokes.RemoveAll(i => i.mb == mb);
        }

        // ---- messages ----
        /// <summary>Instance methods named name on t and its bases (any access), most derived first; the engine's own base classes excluded.</summary>
        internal static MethodInfo[] Find(Type t, string name)
        {
            var key = Tuple.Create(t, name);
            MethodInfo[] ms;
            if (Methods.TryGetValue(key, out ms)) return ms;
            var list = new List<MethodInfo>();
            for (Type b = t; b is not null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component); b = b.BaseType)
                list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
            return Methods[key] = list.ToArray();
        }

        /// <summary>Calls a parameterless message method; exceptions are logged, as the engine does.</summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m is null ? null : Invoke(mb, m, null);
        }

        private static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        private static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Message(GameObject go, string name, object value)
        {
            bool received = false;
            if (go.activeInHierarchy)
                foreach (var mb in go.comps.OfType<MonoBehaviour>().ToArray())
                {
                    var ms = Find(mb.GetType(), name);
                    var m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (value is null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                        ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m is null || mb.destroyed) continue;
                    received = true;
                    Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null) return original.CloneObject();
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (src.tr.parentT is not null) { clone.tr.position = src.tr.position; clone.tr.rotation = src.tr.rotation; }
            if (assetDepth == 0)
            {
                foreach (var g in clone.Down(true))
                {
                    g.isAsset = false;
                    Objects.Add(g);
                    Behaviours.AddRange(g.comps.OfType<MonoBehaviour>());
                }
                if (clone.activeInHierarchy) Activate(clone, true);
            }
            return map[original];
        }

        // Built as an asset (no life cycle) until Instantiate puts it in the scene.
        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.tr.GetType(), true) { act = src.act, layer = src.layer, isStatic = src.isStatic, tag = src.tag, hideFlags = src.hideFlags };
            map[src] = g;
            map[src.tr] = g.tr;
            g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
            foreach (var c in src.comps.Skip(1))
            {
                var n = (Component)Create(c.GetType());
                n.go = g;
                var b = c as Behaviour;
                if (b is not null) ((Behaviour)n).en = b.en;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var child in src.tr.children)
            {
                var cc = CloneTree(child.go, map);
                cc.tr.parentT = g.tr;
                g.tr.children.Add(cc.tr);
            }
            return g;
        }

        // Engine types: all fields; the game's types: the fields the engine serializes (public or [SerializeField]).
        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t is not null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType))) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map, 0));
                }
            }
        }

        private static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested containers such as int[][] or List<List<int>> pass this check through the
            // recursion and are copied on Instantiate, although Unity's serializer skips them.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        private static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a [Serializable] class type stays null in the clone, whereas Unity's
            // serializer fills such a field with a new instance.
            if (v is null) return null;
            var o = v as Object;
            if (o is not null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsValueType || t == typeof(string) || v is Delegate) return v is Delegate ? null : v;
            if (t.IsArray)
            {
                var a = ((Array)v).Clone() as Array;
                if (!t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(Copy(x, map, depth + 1));
                return l;
            }
            if (depth > 8 || (t.Namespace ?? "").StartsWith("System") || !(t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly)) return v;
            var n = RuntimeHelpers.GetUninitializedObject(t);
            for (Type b = t; b is not null && b != typeof(object); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
            return n;
        }
    }
}
