// Stands in for the engine's player loop: object registry, lifecycle messages, frames, destroys, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static bool QuitRequested { get; internal set; }

        public static void Frame(float deltaTime = 1f / 60f) { Engine.Frame(deltaTime); }
        public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
        {
            int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < n && !QuitRequested; i++) Engine.Frame(deltaTime);
        }
        public static void Reset() { Engine.Reset(); }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static List<Component> deferred;
        static bool inFrame;

        class Invocation { public MonoBehaviour owner; public string method; public float at, rate; public int frame; }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethodDefinition);
            return methodCache[key] = m;
        }
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
        {
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }
        internal static void Message(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m != null) Call(mb, m);
        }

        // ---- registry and lifecycle ----
        internal static void Register(GameObject g)
        {
            g.sceneHandle = SceneManager.active.handle;
            objects.Add(g);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c.go.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (deferred != null && !mb.awoken) { if (!deferred.Contains(mb)) deferred.Add(mb); return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
                if (mb.destroyed || !mb.go.activeInHierarchy) return;
            }
            if (mb.enabledFlag) Message(mb, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.awoken) return;
            mb.StopAllCoroutines();
            if (mb.enabledFlag) Message(mb, "OnDisable");
        }

        internal static void HierarchyChanged(GameObject root, bool nowActive) { Walk(root, nowActive, true); }
        static void Walk(GameObject g, bool nowActive, bool isRoot)
        {
            if (g.destroyed || (!isRoot && !g.activeFlag)) return;
            foreach (var c in g.components.ToArray()) { if (nowActive) Activate(c); else Deactivate(c); }
            foreach (var child in g.transform.children.ToArray()) Walk(child.go, nowActive, false);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value) return;
            b.enabledFlag = value;
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.go != null && mb.go.activeInHierarchy)
                Message(mb, value ? "OnEnable" : "OnDisable");
        }

        // Runs the builder with Awake/OnEnable held back, then wakes everything it made in creation order.
        internal static void BuildDeferred(Action build)
        {
            var outer = deferred;
            deferred = new List<Component>();
            var mine = deferred;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { deferred = outer; }
            foreach (var c in mine) if (!c.destroyed && c.go.activeInHierarchy && !((MonoBehaviour)c).awoken) Activate(c);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy)
                {
                    var was = g.activeFlag;
                    g.activeFlag = false;
                    HierarchyChanged(g, false);
                    g.activeFlag = was;
                }
                var all = g.transform.Subtree().ToList();
                foreach (var x in all)
                    foreach (var c in x.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyCalled) { mb.destroyCalled = true; CancelInvoke(mb, null); Message(mb, "OnDestroy"); }
                g.transform.parentT?.children.Remove(g.transform);
                foreach (var x in all)
                {
                    foreach (var c in x.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
                    x.destroyed = true;
                    objects.Remove(x);
                }
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.go != null && mb.go.activeInHierarchy) Deactivate(mb);
                    CancelInvoke(mb, null);
                    if (mb.awoken && !mb.destroyCalled) { mb.destroyCalled = true; Message(mb, "OnDestroy"); }
                    behaviours.Remove(mb);
                }
                c.go?.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void ProcessDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) DestroyNow(p.Key);
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
            if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = mb, method = method, at = Time.time + time, rate = rate, frame = Time.frameCount });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Any(i => i.owner == (object)mb && i.method == method); }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.frameCount <= inv.frame || Time.time < inv.at) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.rate > 0f) { inv.at += inv.rate; inv.frame = Time.frameCount; } else invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, m);
            }
        }

        static void RunCoroutines(Coroutine.Wait kind)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool go = kind == Coroutine.Wait.Frame ? c.Ready() : c.wait == kind;
                if (go) c.Step();
            }
        }

        // ---- frame ----
        static void ForEach(string message, bool needStart)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awoken || (needStart && !mb.started) || !mb.isActiveAndEnabled) continue;
                var m = FindMethod(mb.GetType(), message, 0);
                if (m != null) Call(mb, m);
            }
        }

        static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awoken || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Message(mb, "Start");
            }
        }

        internal static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("EngineLoop.Frame called from inside a frame");
            inFrame = true;
            try
            {
                SceneManager.ProcessLoads(false);
                Input.BeginFrame();
                Time.Advance(dt);
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
                {
                    Time.BeginFixed();
                    RunStarts();
                    ForEach("FixedUpdate", true);
                    Physics2D.Step(Time.fixedDeltaTime);
                    RunCoroutines(Coroutine.Wait.Fixed);
                    Time.inFixed = false;
                }
                RunStarts();
                ForEach("Update", true);
                RunInvokes();
                RunCoroutines(Coroutine.Wait.Frame);
                RunStarts();
                ForEach("LateUpdate", true);
                RunCoroutines(Coroutine.Wait.EndOfFrame);
                ProcessDestroys();
                SceneManager.ProcessLoads(true);
            }
            finally { inFrame = false; Time.inFixed = false; }
        }

        internal static void Reset()
        {
            // Objects made while the others go (a singleton touched in OnDisable) go too.
            for (int pass = 0; pass < 4 && objects.Any(g => !g.destroyed); pass++)
                foreach (var g in objects.Where(g => g.transform.parent == null && !g.destroyed).ToList())
                    try { DestroyNow(g); } catch (Exception e) { Debug.LogException(e); }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroys.Clear(); invokes.Clear();
            deferred = null;
            EngineLoop.QuitRequested = false;
            Time.Reset(); Input.Reset(); SceneManager.Reset(); Resources.Reset(); Random.InitState(0); LayerMask.Reset();
        }

        internal static void Quit()
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Message(mb, "OnApplicationQuit");
            EngineLoop.QuitRequested = true;
        }

        // ---- finding ----
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type) || type == typeof(Object))
                foreach (var g in objects.ToArray()) if (g.activeInHierarchy) yield return g;
            if (type == typeof(GameObject)) yield break;
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (type.IsInstanceOfType(c)) yield return c;
        }

        // ---- cloning ----
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            BuildDeferred(() =>
            {
                root = CloneTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                root.sceneHandle = SceneManager.active.handle;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && sc.GetType() != typeof(Transform)) CopyFields(sc, pair.Value, map);
            });
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeFlag = src.activeFlag;
            map[src] = g;
            var t = g.transform;
            if (src.transform.GetType() != typeof(Transform)) t = (Transform)g.AddComponent(src.transform.GetType());
            map[src.transform] = t;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)CreateInstance(c.GetType());
                if (copy is Behaviour b) b.enabledFlag = ((Behaviour)c).enabledFlag;
                map[c] = copy;
                g.Attach(copy);
                ComponentAdded(copy);
            }
            foreach (var child in src.transform.children) CloneTree(child.go, t, map);
            return g;
        }

        static object CreateInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        /// <summary>
        /// Copies every instance field not marked [NonSerialized], private fields without
        /// [SerializeField] included, down to the engine base classes. Unity's Instantiate carries
        /// over only the fields its serializer handles, so in a Unity clone a private unserialized
        /// field keeps its initializer value, while here it takes the original's value.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    // A [NonSerialized] field is runtime state: the copy keeps its own.
                    if (!f.IsNotSerialized) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        /// <summary>
        /// Only engine objects inside the cloned tree are remapped, and only arrays and
        /// List&lt;T&gt; are rebuilt. Any other reference, such as an instance of a [Serializable]
        /// class, is shared between the original and the clone here, whereas Unity's Instantiate
        /// gives the clone its own copy of such a field.
        /// </summary>
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object && map.TryGetValue(v, out var m)) return m;
            if (v is Array a && !(v is string))
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var x in (IList)v) list.Add(Remap(x, map));
                return list;
            }
            return v;
        }
    }
}
