// Stand-in for the Unity player loop: lifecycle messages, Instantiate/serialized fields, coroutines, Invoke, pointer and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static string ResourcesRoot = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static readonly List<Exception> Errors = new List<Exception>();   // exceptions thrown by messages (also printed)
        internal static event Action Tick;

        internal const string DDOL = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();     // creation order
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();    // creation order
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene;
        internal static double time, utime;
        internal static int frameCount;
        internal static Vector3 pointer;
        internal static bool held, downEdge, upEdge;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static string pendingScene;
        static bool building, inFrame, loading;
        static GameObject holder, mouseTarget;
        static Camera defaultCam;

        internal sealed class Inv { public MonoBehaviour owner; public string name; public double at; public float rate; }

        // ---- driver API ----
        public static void Start(params Assembly[] game)
        {
            // All such methods run here in one pass whatever their load type; Unity runs each at
            // its RuntimeInitializeLoadType, by default after the first scene has loaded.
            var methods = game.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))).ToList();
            foreach (var m in methods) Call(() => m.Invoke(null, null));
        }
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = prefab;
        public static IEnumerable<GameObject> Roots => objects.Where(g => g.transform.m_Parent == null && !g.m_Destroyed && g != holder).ToList();

        public static GameObject AssetHolder()
        {
            if (holder == null)
            {
                holder = new GameObject("AssetHolder") { scn = DDOL };
                holder.m_Active = false;
            }
            return holder;
        }
        internal static Camera DefaultCamera()
        {
            if (defaultCam == null)
            {
                var g = new GameObject("Main Camera");
                g.transform.SetParent(AssetHolder().transform, false);
                g.transform.m_LocalPosition = new Vector3(0, 0, -10);
                defaultCam = g.AddComponent<Camera>();
            }
            return defaultCam;
        }

        public static void SetPointer(Vector3 screenPos, bool pressed)
        {
            pointer = screenPos;
            if (pressed && !held) downEdge = true;
            if (!pressed && held) upEdge = true;
            held = pressed;
        }
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void Run(float seconds)
        {
            double t = 0;
            while (t < seconds - 1e-4)
            {
                t += Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
                Frame();
            }
        }

        public static void Frame()
        {
            inFrame = true;
            Mouse();
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour && b.live && !b.started && !b.m_Destroyed) { b.started = true; Send(b, "Start"); }
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour && b.live && b.started && !b.m_Destroyed) Send(b, "Update");
            if (Tick != null) foreach (Action a in Tick.GetInvocationList()) Call(a);
            RunCoroutines();
            RunInvokes();
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour && b.live && b.started && !b.m_Destroyed) Send(b, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.at <= time + 1e-5).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            inFrame = false;
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadNow(s); }
            // Every frame advances game time by exactly Time.timeScale / 30 s and unscaled time by
            // 1/30 s, however long it took; Unity measures real elapsed time.
            time += Time.timeScale / 30.0;
            utime += 1 / 30.0;
            frameCount++;
            downEdge = upEdge = false;
            keysDown = new HashSet<KeyCode>();
        }

        // Destroys every object (DontDestroyOnLoad too); time back to 0, no scene.
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.m_Parent == null).ToList()) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); prefabs.Clear();
            Resources.Clear();
            Errors.Clear();
            holder = null; defaultCam = null; mouseTarget = null; pendingScene = null; activeScene = null;
            time = utime = 0; frameCount = 0; Time.timeScale = 1;
            pointer = Vector3.zero; held = downEdge = upEdge = false; keysDown.Clear();
            DG.Tweening.DOTween.KillAll();
            Application.internetReachability = NetworkReachability.NotReachable;
            AudioListener.volume = 1;
        }

        // OnApplicationQuit to every live object, PlayerPrefs saved.
        public static void Quit()
        {
            // Objects stay alive after Quit, with no OnDisable or OnDestroy; Unity sends both as
            // it tears the scene down on quit.
            foreach (var b in behaviours.ToArray()) if (b.awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }
        internal static void Send(Behaviour b, string name)
        {
            if (b is not MonoBehaviour mb) return;
            var m = Method(b.GetType(), name, 0);
            if (m == null) return;
            Call(() =>
            {
                // Any message returning an IEnumerator becomes a coroutine here, Update and
                // LateUpdate included; Unity does not accept those two as coroutines.
                if (m.Invoke(b, null) is IEnumerator e) mb.StartCoroutine(e);
            });
        }
        static void Call(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Debug.LogException(e);
            }
        }
        static void SendAll(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b && !b.m_Destroyed) Send(b, name);
        }

        // ---- lifecycle ----
        internal static void RefreshOne(Behaviour b)
        {
            if (building || b.m_Destroyed) return;
            if (!b.gameObject.activeInHierarchy && b is MonoBehaviour m) StopCo(c => c.owner == m);
            if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
            bool want = !b.m_Destroyed && b.m_Enabled && b.gameObject.activeInHierarchy;
            if (want == b.live || (want && !b.awoken)) return;
            b.live = want;
            if (want) { b.OnLive(); Send(b, "OnEnable"); }
            else Send(b, "OnDisable");
        }
        internal static void Refresh(GameObject go)
        {
            foreach (var b in Subtree(go).SelectMany(g => g.components).OfType<Behaviour>().ToList()) RefreshOne(b);
        }
        static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                var all = Subtree(g);
                var bs = all.SelectMany(x => x.components).OfType<Behaviour>().ToList();
                foreach (var b in bs) if (b.live) { b.live = false; Send(b, "OnDisable"); }
                foreach (var b in bs) if (b.awoken) Send(b, "OnDestroy");
                g.transform.m_Parent?.children.Remove(g.transform);
                foreach (var x in all)
                {
                    x.m_Destroyed = true;
                    foreach (var c in x.components) Gone(c);
                    objects.Remove(x);
                }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is Behaviour b) { if (b.live) { b.live = false; Send(b, "OnDisable"); } if (b.awoken) Send(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
                Gone(c);
            }
            else o.m_Destroyed = true;
        }
        static void Gone(Component c)
        {
            c.m_Destroyed = true;
            if (c is not Behaviour b) return;
            behaviours.Remove(b);
            if (b is MonoBehaviour m) { StopCo(x => x.owner == m); invokes.RemoveAll(i => i.owner == m); }
        }

        // ---- serialized fields (Unity's rules) ----
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        /// <summary>
        /// Here any struct passes, with or without [Serializable] (DateTime too), as do arrays or
        /// Lists of arrays or Lists; Unity serializes only primitives, enums, its own structs and
        /// [Serializable] structs, and no nested collections.
        /// </summary>
        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()))
            || (IsList(t) && Serializable(t.GetGenericArguments()[0]))
            || (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));

        internal static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // As Unity sets up a new component: null strings "", null lists/arrays/[Serializable] classes created.
        internal static void SetupFields(object o, int depth)
        {
            foreach (var f in SerializedFields(o.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(o);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsClass && !typeof(Object).IsAssignableFrom(t)) v = New(t);
                    else continue;
                    f.SetValue(o, v);
                }
                // Nested classes are set up only down to depth 7 here, where Unity's serializer
                // limit is 10.
                if (depth < 7 && t.IsClass && !t.IsArray && !IsList(t) && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)) SetupFields(v, depth + 1);
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
        }
        static object Copy(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string or ValueType: return v;
                case Array a:
                    var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                    return n;
                case IList l when IsList(v.GetType()):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Copy(x, map));
                    return nl;
                default:
                    var c = New(v.GetType());
                    CopyFields(v, c, map);
                    return c;
            }
        }

        // Instantiate: a deep copy of the hierarchy; references inside it point at the copies.
        internal static Object Clone(Object original)
        {
            if (original is not GameObject && original is not Component)
            {
                var so = (Object)New(original.GetType());
                CopyFields(original, so, new Dictionary<object, object>());
                so.name = original.name + "(Clone)";
                return so;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var go = CloneTree(src, map);
            foreach (var kv in map.ToList()) if (kv.Key is Component sc) CopyFields(sc, kv.Value, map);
            go.m_Name = src.name + "(Clone)";
            go.m_Active = false;
            go.transform.m_LocalPosition = src.transform.position;
            go.SetActive(src.activeSelf);
            return (Object)map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform) { m_Active = src.m_Active };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
                if (c is not Transform && !c.m_Destroyed) { var n = (Component)New(c.GetType()); go.Attach(n); map[c] = n; }
            foreach (var ch in src.transform.children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCo(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (which(c)) c.done = true;
        }
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more = false;
                Call(() => more = e.MoveNext());
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                c.notBefore = inFrame ? frameCount + 1 : frameCount; c.until = -1;
                switch (e.Current)
                {
                    case WaitForSeconds w: c.until = time + w.seconds; return;
                    case IEnumerator n: c.stack.Push(n); continue;
                    // Any other yielded value, null or a Coroutine among them, resumes on a later
                    // frame; Unity makes a yielded Coroutine wait until that coroutine ends.
                    default: return;
                }
            }
        }
        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_Destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (frameCount < c.notBefore) continue;
                if (c.until >= 0 && time + 1e-5 < c.until) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || time + 1e-5 < i.at) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                var m = Method(i.owner.GetType(), i.name, 0);
                // A name with no parameterless method is skipped silently; Unity logs an error
                // that it couldn't call the method.
                if (m != null) Call(() => m.Invoke(i.owner, null));
            }
        }

        // ---- pointer: OnMouseDown/Drag/Up(AsButton) to the object whose collider is under it (nearest z) ----
        static void Mouse()
        {
            // OnMouseEnter, OnMouseOver and OnMouseExit are never sent here, though Unity sends
            // them while the pointer hovers.
            if (downEdge)
            {
                var hit = Hit();
                if (hit != null) { mouseTarget = hit; SendAll(hit, "OnMouseDown"); }
            }
            else if (!held)
            {
                if (mouseTarget)
                {
                    var t = mouseTarget;
                    mouseTarget = null;
                    if (Hit() == t) SendAll(t, "OnMouseUpAsButton");
                    SendAll(t, "OnMouseUp");
                }
            }
            else if (mouseTarget) SendAll(mouseTarget, "OnMouseDrag");
        }
        static GameObject Hit() => Hit(Camera.main.ScreenToWorldPoint(pointer), true)?.gameObject;
        internal static Component Hit(Vector3 w, bool with2D)
        {
            Component best = null;
            float bz = float.PositiveInfinity;
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy) continue;
                var p = go.transform.position;
                var s = go.transform.lossyScale;
                foreach (var c in go.components)
                {
                    Vector3 center, size;
                    if (c is BoxCollider b && b.enabled) { center = p + Vector3.Scale(b.center, s); size = Vector3.Scale(b.size, s); }
                    else if (with2D && c is BoxCollider2D b2 && b2.enabled) { center = p + (Vector3)Vector2.Scale(b2.offset, s); size = Vector2.Scale(b2.size, s); }
                    else continue;
                    if (Math.Abs(w.x - center.x) <= Math.Abs(size.x) / 2 && Math.Abs(w.y - center.y) <= Math.Abs(size.y) / 2 && center.z < bz)
                    {
                        best = c;
                        bz = center.z;
                    }
                }
            }
            return best;
        }

        // ---- scenes ----
        internal static bool Known(string name)
        {
            if (!scenes.ContainsKey(name)) Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            return scenes.ContainsKey(name);
        }
        internal static void LoadScene(string name)
        {
            if (!Known(name)) return;
            if (inFrame || loading) pendingScene = name;
            else LoadNow(name);
        }
        // Destroys the scene's objects (not DontDestroyOnLoad), runs the builder with Awake/OnEnable deferred, then raises the events.
        internal static void LoadNow(string name)
        {
            var old = SceneManager.GetActiveScene();
            foreach (var g in objects.Where(g => g.transform.m_Parent == null && g.scn != DDOL).ToList()) DestroyNow(g);
            activeScene = name;
            loading = building = true;
            try { scenes[name](); }
            finally { building = false; }
            try
            {
                foreach (var b in behaviours.ToArray()) RefreshOne(b);
                SceneManager.Raise(old, SceneManager.GetActiveScene());
            }
            finally { loading = false; }
        }
    }
}
