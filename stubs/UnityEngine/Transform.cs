// Stands in for UnityEngine.Transform: the parent/child tree of game objects with local position,
// rotation and scale, and the world values worked out from them (real maths).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

    /// <summary>
    /// Keeps a tree of transforms, each with its parent, ordered children and local position,
    /// rotation and scale. World values are recomputed on every read by walking up the parents, and
    /// world setters convert back into local values through the parent. Reparenting detaches from
    /// the old parent, keeps world values when asked, and reports an activity change for every
    /// active-self object below when activeInHierarchy flips.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition = Vector3.zero;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = Vector3.one;

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Like Unity, the world position, rotation and scale stay unless worldPositionStays is
        /// false.
        /// </summary>
        private void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent))
                return;
            for (Transform t = p; t != null; t = t.m_parent)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make a transform a child of itself.");
                    return;
                }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = m_gameObject.activeInHierarchy;
            Detach();
            if (p != null)
            {
                m_parent = p;
                p.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                Vector3 parentScale = m_parent == null ? Vector3.one : m_parent.lossyScale;
                m_localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
                rotation = rot;
                position = pos;
            }
            bool isActive = m_gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                foreach (Transform t in SelfAndDescendants())
                    if (t.m_gameObject.activeSelf)
                        EngineLoop.OnActiveChanged(t.m_gameObject, isActive);
            }
        }

        internal void AttachTo(Transform p)
        {
            m_parent = p;
            p.m_children.Add(this);
        }

        internal void Detach()
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = null;
        }

        internal void CopyLocalFrom(Transform other)
        {
            m_localPosition = other.m_localPosition;
            m_localRotation = other.m_localRotation;
            m_localScale = other.m_localScale;
        }

        internal List<Transform> SelfAndDescendants()
        {
            List<Transform> list = new List<Transform>();
            Collect(list);
            return list;
        }

        private void Collect(List<Transform> list)
        {
            list.Add(this);
            foreach (Transform c in m_children)
                c.Collect(list);
        }

        /// <summary>
        /// Internal in this stub; Unity's root is public.
        /// </summary>
        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                    t = t.m_parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count)
                throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }

        /// <summary>
        /// A child by name, or by path ("A/B/C") below this transform; inactive children count.
        /// </summary>
        public Transform Find(string name)
        {
            if (name == null)
                return null;
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform c in t.m_children)
                    if (c.m_gameObject.name == part && !c.m_destroyed)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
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

        // ---- world values ----

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>
        /// Internal in this stub; in Unity lossyScale is a public read-only property.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        /// <summary>
        /// Internal in this stub, like the three direction and point helpers below; Unity makes
        /// them public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        internal Vector3 TransformDirection(Vector3 d)
        {
            return rotation * d;
        }

        internal Vector3 InverseTransformDirection(Vector3 d)
        {
            return Quaternion.Inverse(rotation) * d;
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }
}
