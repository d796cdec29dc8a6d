// Stand-in for Unity's Object (UnityEngine): names, Unity-style null after Destroy, Instantiate, Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component c ? (c.m_go is null ? "" : c.m_go.m_name) : m_name; }
            set { if (this is Component c && c.m_go is not null) c.m_go.m_name = value; else m_name = value; }
        }

        static bool IsNull(Object o) => o is null || o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            if (other is null)
                return m_destroyed;
            return other is Object o && this == o;
        }

        internal object ShallowCopy() => MemberwiseClone();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            if (obj is not null)
                PlayerLoop.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) => PlayerLoop.DestroyNow(obj);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Cloner.Clone(original, null);
            Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
            if (t is not null)
            {
                t.position = position;
                t.localRotation = rotation;
            }
            return clone;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (type.IsInstanceOfType(c))
                            return c;
            return null;
        }
    }

    // Copies a GameObject tree as Unity's Instantiate does: fields Unity would serialize are copied,
    // references into the copied tree are remapped to the copy, other references are shared.
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component comp)
            {
                GameObject g = (GameObject)Clone(comp.gameObject, parent);
                return g.m_components[comp.gameObject.m_components.IndexOf(comp)];
            }
            if (original is not GameObject src)
            {
                // Objects that are neither a GameObject nor a Component are copied with
                // MemberwiseClone here, so their arrays, lists and nested class instances stay
                // shared with the original, whereas Unity's Instantiate copies their serialized
                // data.
                Object copy = (Object)original.ShallowCopy();
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src, map);
            root.m_name = src.m_name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component sc && pair.Key is not Transform)
                    CopyFields(sc, pair.Value, map);
            if (parent is not null)
                root.transform.SetParent(parent, false);
            PlayerLoop.Register(root);
            return root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_name, true);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform st = src.transform;
            go.transform.m_localPosition = st.m_localPosition;
            go.transform.m_localRotation = st.m_localRotation;
            go.transform.m_localScale = st.m_localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform)
                    continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_go = go;
                if (c is Behaviour b)
                    ((Behaviour)nc).m_enabled = b.m_enabled;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.m_parent = go.transform;
                go.transform.m_children.Add(cc.transform);
            }
            return go;
        }

        static bool Serialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            // stand-ins (this assembly) keep their private state too
            return (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
        }

        // Unity serializes plain values, engine objects, [Serializable] game types, and one-level arrays / List<T> of them.
        static bool SerializableType(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Leaf(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Leaf(t.GetGenericArguments()[0]);
            return Leaf(t);
        }

        static bool Leaf(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || GameSerializable(t);
        }

        static bool GameSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Assembly != typeof(object).Assembly
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t is not null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, engineType))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is null || depth > 10)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string)
                return v;
            if (v is Array arr)
            {
                Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                    nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            // [Serializable] classes of the game are copied by value, as Unity does
            if (!t.IsValueType && GameSerializable(t) && t.GetConstructor(Type.EmptyTypes) is not null)
            {
                object copy = Activator.CreateInstance(t);
                for (Type bt = t; bt is not null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f, false))
                            f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }
}
