// Stand-in for Unity's Transform (UnityEngine): hierarchy, Find with '/' paths, positions (parent offset only).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount => m_children.Count;

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            // World position here is the parent's world position plus the local offset, without
            // the parent's rotation and scale, which Unity's Transform applies.
            get { return m_parent is null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent is null ? value : value - m_parent.position; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, m_parent))
                return;
            for (Transform t = newParent; t is not null; t = t.m_parent)
                if (ReferenceEquals(t, this))
                    return;
            Vector3 world = position;
            bool wasActive = m_go.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            if (worldPositionStays)
                position = world;
            if (wasActive != m_go.activeInHierarchy)
                PlayerLoop.RefreshTree(m_go);
        }

        public Transform GetChild(int index) => m_children[index];

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_children)
                    if (c.m_go.m_name == part)
                    {
                        next = c;
                        break;
                    }
                if (next is null)
                    return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// Only the world position is subtracted here; Unity's InverseTransformPoint also undoes
        /// rotation and scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) => p - position;

        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
    }
}
