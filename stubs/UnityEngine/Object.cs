// Stand-in for Unity's UnityEngine.Object (no engine here): destroyed objects compare equal to null.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Objects count as null once destroyed, through ==, Equals(null) and the bool conversion. Each
    /// object hashes by an id taken from a shared counter, and destruction and lookup are handed to
    /// Engine.
    /// </summary>
    public class Object
    {
        private static int s_nextId;
        private int m_id = System.Threading.Interlocked.Increment(ref s_nextId);
        private string m_name = "";

        internal bool m_destroyed;
        internal bool m_destroyPending;
        internal bool m_dontDestroyOnLoad;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_destroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (t > 0f)
            {
                Engine.ScheduleDestroy(obj, t);
                return;
            }
            if (Engine.InTick)
            {
                obj.m_destroyPending = true;
                Engine.QueueDestroy(obj);
                return;
            }
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (!IsNull(target))
            {
                target.m_dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Engine.FindLive(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.ResetCopy();
            return copy;
        }

        internal virtual void ResetCopy()
        {
            m_destroyed = false;
            m_destroyPending = false;
            m_dontDestroyOnLoad = false;
            m_id = System.Threading.Interlocked.Increment(ref s_nextId);
        }
    }
}
