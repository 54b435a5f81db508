// Stand-in for the online SDK's event manager: queues delegates from any thread and runs them on the main thread's frame tick.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RentaBex.Common.Plugin.Manager.Event
{
    public class EventManager : MonoBehaviour
    {
        private static readonly object s_instanceSync = new object();
        private static EventManager s_instance;

        private readonly object m_sync = new object();
        private readonly Queue<KeyValuePair<Delegate, object[]>> m_queue = new Queue<KeyValuePair<Delegate, object[]>>();

        /// <summary>The live manager; a new one (on its own DontDestroyOnLoad object) when none is alive.</summary>
        public static EventManager Instance
        {
            get
            {
                lock (s_instanceSync)
                {
                    if (s_instance == null)
                    {
                        GameObject go = new GameObject("EventManager");
                        DontDestroyOnLoad(go);
                        s_instance = go.AddComponent<EventManager>();
                    }
                    return s_instance;
                }
            }
        }

        public void QueueEvent(Delegate d, params object[] args)
        {
            if (args == null)
            {
                // A lone null argument arrives as a null array.
                args = (d != null && d.Method.GetParameters().Length == 1) ? new object[] { null } : new object[0];
            }
            lock (m_sync)
            {
                m_queue.Enqueue(new KeyValuePair<Delegate, object[]>(d, args));
            }
        }

        /// <summary>Runs what was queued before this call; what the handlers queue runs on the next frame.</summary>
        private void Update()
        {
            KeyValuePair<Delegate, object[]>[] batch;
            lock (m_sync)
            {
                batch = m_queue.ToArray();
                m_queue.Clear();
            }
            foreach (KeyValuePair<Delegate, object[]> item in batch)
            {
                if (item.Key == null)
                {
                    continue;
                }
                try
                {
                    item.Key.DynamicInvoke(item.Value);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Debug.LogError("EventManager: " + e.InnerException);
                }
            }
        }

        private void OnDestroy()
        {
            lock (s_instanceSync)
            {
                if (ReferenceEquals(s_instance, this))
                {
                    s_instance = null;
                }
            }
        }
    }
}
