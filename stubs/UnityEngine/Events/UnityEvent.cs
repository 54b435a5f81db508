// Stand-in for Unity's UnityEngine.Events (no engine here): events that really invoke their listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events hold only listeners added at run time, with no RemoveListener, and Invoke calls a
    /// snapshot of them.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CopyForClone();

        public abstract void RemoveAllListeners();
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

        public override void RemoveAllListeners()
        {
            lock (m_listeners)
            {
                m_listeners.Clear();
            }
        }

        protected TAction[] Snapshot()
        {
            lock (m_listeners)
            {
                return m_listeners.ToArray();
            }
        }

        /// <summary>
        /// Clones keep every listener added through AddListener, whereas Unity's Instantiate copies
        /// only persistent listeners.
        /// </summary>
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
}
