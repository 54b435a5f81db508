// Stand-in for Unity's UnityEngine.Transform and RectTransform (no engine here): a hierarchy with plain position fields.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        private Vector3 m_eulerAngles;
        private Vector3 m_localEulerAngles;

        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion rotation
        {
            get { return Quaternion.Euler(m_eulerAngles); }
            set { m_eulerAngles = value.eulerAngles; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(m_localEulerAngles); }
            set { m_localEulerAngles = value.eulerAngles; }
        }

        public Vector3 eulerAngles
        {
            get { return m_eulerAngles; }
            set { m_eulerAngles = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localEulerAngles; }
            set { m_localEulerAngles = value; }
        }

        public Vector3 lossyScale
        {
            get { return localScale; }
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

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!ReferenceEquals(t.m_parent, null))
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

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

        public Transform GetChild(int index)
        {
            return m_children[index];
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

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (ReferenceEquals(t, other))
                {
                    return true;
                }
            }
            return false;
        }

        public int GetSiblingIndex()
        {
            return ReferenceEquals(m_parent, null) ? 0 : m_parent.m_children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (ReferenceEquals(m_parent, null))
            {
                return;
            }
            List<Transform> siblings = m_parent.m_children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(p, localScale);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(SafeDiv(local.x, localScale.x), SafeDiv(local.y, localScale.y), SafeDiv(local.z, localScale.z));
        }

        private static float SafeDiv(float a, float b)
        {
            return b == 0f ? 0f : a / b;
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
        public Vector3 anchoredPosition3D;
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = position + new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = position + new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = position + new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = position + new Vector3(r.xMax, r.yMin, 0f);
        }
    }
}
