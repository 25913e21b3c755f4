// Stand-in for UnityEngine (the Unity engine): Object (Unity's null rule), Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_Next;
        internal readonly int m_Id = ++s_Next;    // creation order
        internal bool m_Destroyed;
        internal string m_Name = "";

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && m_Destroyed);
        public override int GetHashCode() => m_Id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add((obj, Engine.time + t)); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        /// <summary>
        /// Here the root of a child's hierarchy is moved to the kept scene, while Unity keeps only
        /// root objects and only warns when it is given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.scn = Engine.DDOL;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Find(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Find(typeof(T)).Cast<T>().ToArray();
        static IEnumerable<Object> Find(Type type)
        {
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.RefreshOne(this); }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
        internal virtual void OnLive() { }   // engine components' own OnEnable
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
            return Engine.StartCo(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(Coroutine routine) => Engine.StopCo(c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCo(c => c.owner == this && c.method == methodName);
        public void StopAllCoroutines() => Engine.StopCo(c => c.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { owner = this, name = methodName, at = Engine.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Inv { owner = this, name = methodName, at = Engine.time + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object { }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    // A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int notBefore;
        internal double until = -1;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction { }
}
