// Stand-in for Unity's UnityEngine.Events (no engine here): events that really invoke their listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CopyForClone();

        public abstract void RemoveAllListeners();

        public abstract int GetListenerCount();
    }

    public abstract class UnityEventBase<TAction> : UnityEventBase where TAction : System.Delegate
    {
        private readonly List<TAction> m_listeners = new List<TAction>();

        public void AddListener(TAction call)
        {
            lock (m_listeners)
            {
                m_listeners.Add(call);
            }
        }

        public void RemoveListener(TAction call)
        {
            lock (m_listeners)
            {
                int index = m_listeners.LastIndexOf(call);
                if (index >= 0)
                {
                    m_listeners.RemoveAt(index);
                }
            }
        }

        public override void RemoveAllListeners()
        {
            lock (m_listeners)
            {
                m_listeners.Clear();
            }
        }

        public override int GetListenerCount()
        {
            lock (m_listeners)
            {
                return m_listeners.Count;
            }
        }

        protected TAction[] Snapshot()
        {
            lock (m_listeners)
            {
                return m_listeners.ToArray();
            }
        }

        internal override UnityEventBase CopyForClone()
        {
            UnityEventBase<TAction> copy = (UnityEventBase<TAction>)System.Activator.CreateInstance(GetType(), true);
            foreach (TAction listener in Snapshot())
            {
                copy.AddListener(listener);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (UnityAction listener in Snapshot())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in Snapshot())
            {
                listener(arg0);
            }
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> listener in Snapshot())
            {
                listener(arg0, arg1);
            }
        }
    }
}
