// Stand-in for Unity's GameObject and Component (UnityEngine): components, active state, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_asset;
        public int layer;

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            PlayerLoop.Register(this);
        }

        // Not registered in the scene: used for clones under construction and for prefab assets.
        internal GameObject(string name, bool asset)
        {
            m_name = name;
            m_asset = asset;
            transform = new Transform();
            transform.m_go = this;
            m_components.Add(transform);
        }

        public GameObject gameObject => this;

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_asset || m_destroyed)
                    return false;
                for (Transform t = transform; t is not null; t = t.m_parent)
                    if (!t.m_go.m_activeSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            PlayerLoop.RefreshTree(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_components.Add(c);
            PlayerLoop.Refresh(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t)
                    return t;
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.m_go.activeInHierarchy)
                return;
            foreach (Component c in t.m_go.m_components)
                if (c is T x)
                    list.Add(x);
            foreach (Transform child in t.m_children)
                Collect(child, includeInactive, list);
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour)
                    received |= Messages.Call(c, methodName, value, true);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t is not null && t.m_go.m_name == parts[i])
                {
                    t = t.m_parent;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t is null))
                    return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject => m_go;

        public Transform transform => m_go?.transform;

        public Component GetComponent(Type type) => m_go.GetComponent(type);

        public T GetComponent<T>() => m_go.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);

        public void SendMessage(string methodName) => m_go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                PlayerLoop.Refresh(this);
            }
        }
    }
}
