// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (no engine here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject?.transform; }
        }

        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            // With no game object the value is dropped and the getter reads the Object's own name;
            // in Unity every component has a game object.
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            m_gameObject = null;
            m_awoken = false;
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        internal bool m_onEnableCalled;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (m_gameObject != null && !m_destroyed)
                {
                    Engine.RefreshComponent(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            m_onEnableCalled = false;
            m_started = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<CoroutineRunner> m_coroutines = new List<CoroutineRunner>();
        internal List<InvokeEntry> m_invokes = new List<InvokeEntry>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            // Unity refuses to start a coroutine on an inactive game object and logs an error;
            // this stub starts it whatever the owner's state.
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c.Root, routine));
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c.Handle, routine));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            m_coroutines = new List<CoroutineRunner>();
            m_invokes = new List<InvokeEntry>();
        }
    }
}
