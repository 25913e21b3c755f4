// Stand-in for UnityEngine (the Unity engine): GameObject, Transform and RectTransform (no rotation math).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal string scn;                  // scene of a root object (Engine.DDOL for DontDestroyOnLoad)
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            m_Name = name;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            scn = Engine.activeScene;
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !m_Destroyed && m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) { MakeRect(); return transform; }
            // Only the first type named by each RequireComponent attribute is added here, while
            // Unity also adds the second and third types that the attribute can name.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Engine.New(type);
            Engine.SetupFields(c, 0);
            Attach(c);
            if (c is Behaviour b) Engine.RefreshOne(b);
            return c;
        }

        // Unity turns the Transform into a RectTransform when one is added.
        void MakeRect()
        {
            if (transform is RectTransform) return;
            var old = transform;
            var rt = new RectTransform { m_GameObject = this, m_LocalPosition = old.m_LocalPosition, m_LocalScale = old.m_LocalScale, m_Parent = old.m_Parent };
            rt.children.AddRange(old.children);
            foreach (var ch in rt.children) ch.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
            components[0] = rt;
            transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>() { var c = GetComponent(typeof(T)); return c == null ? default : (T)(object)c; }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> list)
        {
            if (!inactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var ch in go.transform.children) Collect(ch.gameObject, inactive, list);
        }
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        protected internal Transform() { }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            Vector3 wp = position, ws = lossyScale;
            var oldRoot = root.gameObject;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            else gameObject.scn = oldRoot.scn;
            if (worldPositionStays)
            {
                position = wp;
                m_LocalScale = p == null ? ws : Div(ws, p.lossyScale);
            }
            Engine.Refresh(gameObject);
        }

        static float D(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetSiblingIndex(int index)
        {
            // A root Transform is left where it is, because the call returns at once, while in
            // Unity SetSiblingIndex also reorders root objects within their scene.
            if (m_Parent == null) return;
            var list = m_Parent.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        // The anchored position is the local position (anchors taken as the reference point).
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
    }
}
