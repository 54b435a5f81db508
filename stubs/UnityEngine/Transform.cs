// Stand-in for Unity's UnityEngine.Transform and RectTransform (no engine here): a hierarchy with plain position fields.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        private Vector3 m_eulerAngles;
        private Vector3 m_localEulerAngles;

        /// <summary>
        /// position and localPosition are two separate fields in this stub. In Unity, setting
        /// either one updates the other through the parent chain.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion rotation
        {
            get { return Quaternion.Euler(m_eulerAngles); }
            set { m_eulerAngles = value.eulerAngles; }
        }

        public Vector3 eulerAngles
        {
            get { return m_eulerAngles; }
            set { m_eulerAngles = value; }
        }

        /// <summary>
        /// Kept apart from eulerAngles and rotation here, whereas Unity derives the local angles
        /// from the world rotation and the parent.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return m_localEulerAngles; }
            set { m_localEulerAngles = value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// worldPositionStays is ignored in this stub and nothing is recomputed. Unity adjusts the
        /// local position, rotation and scale so the world values stay the same when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, m_parent))
            {
                return;
            }
            if (!ReferenceEquals(m_parent, null))
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.m_children.Add(this);
            }
            if (m_gameObject != null)
            {
                Engine.RefreshHierarchy(m_gameObject);
            }
        }

        internal void DetachRaw()
        {
            if (!ReferenceEquals(m_parent, null))
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }

        internal void AttachRaw(Transform newParent)
        {
            m_parent = newParent;
            newParent?.m_children.Add(this);
        }

        internal Transform[] ChildrenSnapshot()
        {
            return m_children.ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            m_parent = null;
            m_children = new List<Transform>();
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
