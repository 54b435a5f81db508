// Stand-in for Unity's UnityEngine.GameObject (no engine here): components, activation, hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Game objects keep their components in a list and register each one with Engine. Unlike
    /// Unity, which starts a new object with a plain Transform, this stub starts it with a
    /// RectTransform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;
        private Transform m_transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.Register(this);
            Engine.Register(m_transform);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(bool bare)
        {
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        internal void SetTransform(Transform t)
        {
            m_transform = t;
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                {
                    return false;
                }
                Transform parent = m_transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        internal void SetActiveRaw(bool value)
        {
            m_activeSelf = value;
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            Engine.RefreshHierarchy(this);
        }

        /// <summary>
        /// Any tag string is accepted here, unlike Unity, which throws when the tag is not defined
        /// in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.Register(c);
            Engine.RefreshComponent(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components.ToArray())
            {
                if (c is T found && !c.m_destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_components.ToArray())
            {
                if (c is T found && !c.m_destroyed)
                {
                    result.Add(found);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.ChildrenSnapshot())
            {
                CollectInChildren(child.gameObject, includeInactive, result);
            }
        }
    }
}
