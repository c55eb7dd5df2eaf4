// Stand-in for UnityEngine.GameObject, Component, Behaviour and the hierarchy (Transform, RectTransform):
// components, activation with the OnEnable/OnDisable messages, component queries, SendMessage, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Activation, enabling and reparenting call Refresh at once, so behaviours get OnEnable and
    /// OnDisable immediately; components sit in a list with the transform always first, and scene
    /// objects are kept in the static all list.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>Every live GameObject in the scene (the start's Reset destroys them).</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();

        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeRaw = true;
        /// <summary>False for an asset (a prefab-like object from Resources): it gets no messages.</summary>
        [NonSerialized] internal bool inScene;
        [NonSerialized] internal bool destroying;

        public GameObject(string name) : this(name, false, true)
        {
        }

        internal GameObject(string name, bool rect, bool scene)
        {
            this.name = name;
            inScene = scene;
            Transform t = rect ? new RectTransform() : new Transform();
            t.go = this;
            components.Add(t);
            if (scene) all.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeRaw; }
        }

        public bool activeInHierarchy
        {
            get { return activeRaw && (transform.m_Parent == null || transform.m_Parent.go.activeInHierarchy); }
        }

        internal bool IsLive
        {
            get { return inScene && !destroying && !destroyed && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (activeRaw == value) return;
            activeRaw = value;
            Refresh();
        }

        /// <summary>Brings every behaviour below this object in line with its active and enabled state.</summary>
        internal void Refresh()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null) mb.Refresh();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.go.Refresh();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.SwapTo(new RectTransform());
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && inScene)
            {
                MonoBehaviour.all.Add(mb);
                mb.Refresh();
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive, false);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive, bool first)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    list.Add((T)(object)c);
                    if (first) return;
                }
            }
            foreach (Transform child in transform.children)
            {
                child.go.Collect(list, includeInactive, first);
                if (first && list.Count > 0) return;
            }
        }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            // Unlike Unity, which sends no messages to inactive objects, this loop calls receivers
            // whether or not the object is active.
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed) continue;
                MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), methodName, 1) ?? MonoBehaviour.FindMethod(mb.GetType(), methodName, 0);
                if (m == null) continue;
                found = true;
                MonoBehaviour.Call(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void DestroyTree()
        {
            if (destroyed || destroying) return;
            MarkDestroying();
            Refresh();
            if ((object)transform.m_Parent != null)
            {
                transform.m_Parent.children.Remove(transform);
                transform.m_Parent = null;
            }
            MarkDestroyed();
        }

        void MarkDestroying()
        {
            destroying = true;
            foreach (Transform child in transform.children) child.go.MarkDestroying();
        }

        void MarkDestroyed()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null) mb.Dispose();
                c.destroyed = true;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.go.MarkDestroyed();
            }
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value)
        {
            go.SendMessage(methodName, value);
        }

        internal void DestroyComponent()
        {
            MonoBehaviour mb = this as MonoBehaviour;
            if ((object)mb != null)
            {
                mb.destroying = true;
                mb.Refresh();
                mb.Dispose();
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null) mb.Refresh();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && go.activeInHierarchy; }
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        [SerializeField] private Vector3 m_LocalEulerAngles;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        /// <summary>World position: the parents' local positions added up (no rotation or scale).</summary>
        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = (object)m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalEulerAngles; }
            set { m_LocalEulerAngles = value; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            SetParentRaw(parent);
            if (worldPositionStays) position = world;
            go.Refresh();
        }

        internal void SetParentRaw(Transform parent)
        {
            if ((object)m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = parent;
            if ((object)parent != null) parent.children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            // A root transform is left where it is, and GetSiblingIndex gives 0 for every root,
            // whereas Unity reorders root objects within the scene.
            if ((object)m_Parent != null) SetSiblingIndex(m_Parent.children.Count - 1);
        }

        void SetSiblingIndex(int index)
        {
            if ((object)m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(Math.Max(0, Math.Min(index, m_Parent.children.Count)), this);
        }

        public int GetSiblingIndex()
        {
            return (object)m_Parent == null ? 0 : m_Parent.children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        /// <summary>Replaces this transform by another kind (AddComponent of RectTransform), keeping the hierarchy.</summary>
        internal void SwapTo(Transform t)
        {
            t.go = go;
            t.m_Parent = m_Parent;
            t.children = children;
            t.m_LocalPosition = m_LocalPosition;
            t.m_LocalScale = m_LocalScale;
            foreach (Transform child in children) child.m_Parent = t;
            if ((object)m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(this)] = t;
            go.components[0] = t;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        [SerializeField] private Vector2 m_SizeDelta;

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Unity derives sizeDelta from the size and the parent's anchor span, so storing the
            // size directly matches it only when the anchors coincide.
            if (axis == Axis.Horizontal) m_SizeDelta.x = size;
            else m_SizeDelta.y = size;
        }
    }
}
