// Stand-in for UnityEngine.Object and ScriptableObject: names, "destroyed equals null",
// Instantiate (clones a GameObject hierarchy with its components' serialized fields), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] private string m_Name;
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return (object)c != null && (object)c.go != null ? c.go.name : m_Name; }
            set { Component c = this as Component; if ((object)c != null && (object)c.go != null) c.go.name = value; else m_Name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed;
            bool bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)(Object)original).go;
            if ((object)src == null)
            {
                // a ScriptableObject: a copy of its serialized fields
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, made);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in made)
            {
                CopyFields(p.Key, p.Value, map, 0);
            }
            if ((object)parent != null) root.transform.SetParentRaw(parent);
            foreach (KeyValuePair<Component, Component> p in made)
            {
                MonoBehaviour mb = p.Value as MonoBehaviour;
                if ((object)mb != null) MonoBehaviour.all.Add(mb);
            }
            root.Refresh();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> made)
        {
            GameObject dst = new GameObject(src.name, src.transform is RectTransform, true);
            dst.activeRaw = src.activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            made.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
            for (int i = 1; i < src.components.Count; i++)
            {
                Component sc = src.components[i];
                Component dc = (Component)Activator.CreateInstance(sc.GetType(), true);
                dc.go = dst;
                dst.components.Add(dc);
                map[sc] = dc;
                made.Add(new KeyValuePair<Component, Component>(sc, dc));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject c = CloneTree(child.go, map, made);
                c.transform.m_Parent = dst.transform;
                dst.transform.children.Add(c.transform);
            }
            return dst;
        }

        /// <summary>Fields Unity serializes: public or [SerializeField], not [NonSerialized], static or readonly.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    list.Add(f);
                }
            }
            return list;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
            }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v is ValueType || v is Delegate) return v;
            Object o = v as Object;
            if ((object)o != null)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            if (depth > 10) return v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList b = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) b.Add(CloneValue(e, map, depth + 1));
                return b;
            }
            if (t.IsSerializable && t.Namespace != null && t.Namespace.StartsWith("System")) return v;
            if (t.IsSerializable)
            {
                object c = NewInstance(t);
                CopyFields(v, c, map, depth + 1);
                return c;
            }
            // Values of any other type, such as a Dictionary or a class without [Serializable],
            // are shared by reference between original and clone here; Unity's serializer does not
            // copy such fields, so its clone keeps whatever its own field initializer gives.
            return v;
        }

        internal static object NewInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                go.DestroyTree();
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                // Destroying a Transform returns silently here; Unity refuses it too but logs an
                // error telling the caller to destroy the GameObject instead.
                if (c is Transform) return;
                c.DestroyComponent();
                return;
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// The body is empty, so nothing is kept across scene loads here, whereas Unity moves the
        /// object to a scene that survives loading a new one.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class ScriptableObject : Object
    {
    }
}
