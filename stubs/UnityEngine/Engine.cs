// Stand-in for Unity's player loop (no engine here): live objects, messages, coroutines, invokes, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly object Sync = new object();
        private static readonly List<Object> s_live = new List<Object>();
        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> s_delayedDestroys = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static int s_tickDepth;

        /// <summary>Runs once a frame right before Update (what arrived from the network since the last frame).</summary>
        internal static event Action BeforeUpdate;

        /// <summary>Runs once a frame right after Update (the tween stand-in hooks here).</summary>
        internal static event Action AfterUpdate;

        /// <summary>Runs when the host resets the engine.</summary>
        internal static event Action Resetting;

        internal static bool InTick
        {
            get { return s_tickDepth > 0; }
        }

        internal static void Register(Object o)
        {
            lock (Sync)
            {
                s_live.Add(o);
            }
        }

        private static void Unregister(Object o)
        {
            lock (Sync)
            {
                s_live.Remove(o);
            }
        }

        internal static Object[] LiveSnapshot()
        {
            lock (Sync)
            {
                return s_live.ToArray();
            }
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (Object o in LiveSnapshot())
            {
                if (o.m_destroyed || o.m_destroyPending || !type.IsInstanceOfType(o))
                {
                    continue;
                }
                if (o is Component c && (c.gameObject == null || !c.gameObject.activeInHierarchy))
                {
                    continue;
                }
                if (o is GameObject go && !go.activeInHierarchy)
                {
                    continue;
                }
                yield return o;
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            (Type, string) key = (type, methodName);
            lock (Sync)
            {
                if (s_methods.TryGetValue(key, out MethodInfo cached))
                {
                    return cached;
                }
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            lock (Sync)
            {
                s_methods[key] = found;
            }
            return found;
        }

        internal static object CallMethod(Object target, string methodName)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName);
            // A missing method gives null and nothing is logged. Invoke goes through here, and
            // Unity's Invoke logs an error when it can't call the named method.
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        internal static void SendMessage(Object target, string message)
        {
            object result = CallMethod(target, message);
            if (result is IEnumerator routine && target is MonoBehaviour mb && !target.m_destroyed)
            {
                StartCoroutine(mb, routine);
            }
        }

        // ---- activation ----

        internal static void RefreshComponent(Component c)
        {
            if (c.m_destroyed || c.m_gameObject == null)
            {
                return;
            }
            bool active = c.m_gameObject.activeInHierarchy;
            if (active && !c.m_awoken)
            {
                c.m_awoken = true;
                SendMessage(c, "Awake");
            }
            if (c is Behaviour b && !c.m_destroyed)
            {
                bool want = active && b.enabled;
                if (want && !b.m_onEnableCalled)
                {
                    b.m_onEnableCalled = true;
                    SendMessage(b, "OnEnable");
                }
                else if (!want && b.m_onEnableCalled)
                {
                    b.m_onEnableCalled = false;
                    SendMessage(b, "OnDisable");
                }
            }
            if (!active && c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
            }
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform.ChildrenSnapshot())
            {
                RefreshHierarchy(child.gameObject);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object o)
        {
            lock (Sync)
            {
                s_destroyQueue.Add(o);
            }
        }

        internal static void ScheduleDestroy(Object o, float delay)
        {
            lock (Sync)
            {
                s_delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + delay, o));
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.ChildrenSnapshot())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!(c is Transform))
                    {
                        DestroyComponent(c);
                    }
                }
                go.transform.DetachRaw();
                go.m_destroyed = true;
                go.transform.m_destroyed = true;
                Unregister(go.transform);
                Unregister(go);
            }
            else if (o is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                if (o is ScriptableObject)
                {
                    SendMessage(o, "OnDisable");
                    SendMessage(o, "OnDestroy");
                }
                o.m_destroyed = true;
                Unregister(o);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_destroyed)
            {
                return;
            }
            if (c is Behaviour b && b.m_onEnableCalled)
            {
                b.m_onEnableCalled = false;
                SendMessage(b, "OnDisable");
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
                CancelInvokes(mb, null);
            }
            if (c.m_awoken)
            {
                SendMessage(c, "OnDestroy");
            }
            c.m_destroyed = true;
            c.m_gameObject?.m_components.Remove(c);
            Unregister(c);
        }

        private static void FlushDestroys()
        {
            Object[] queue;
            lock (Sync)
            {
                List<KeyValuePair<float, Object>> due = s_delayedDestroys.FindAll(p => p.Key <= Time.time);
                s_delayedDestroys.RemoveAll(p => p.Key <= Time.time);
                foreach (KeyValuePair<float, Object> p in due)
                {
                    s_destroyQueue.Add(p.Value);
                }
                queue = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
            }
            foreach (Object o in queue)
            {
                DestroyNow(o);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            CoroutineRunner runner = new CoroutineRunner(owner, routine);
            owner.m_coroutines.Add(runner);
            runner.Step();
            if (runner.Done)
            {
                owner.m_coroutines.Remove(runner);
            }
            return runner.Handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<CoroutineRunner> match)
        {
            foreach (CoroutineRunner r in owner.m_coroutines.ToArray())
            {
                if (match(r))
                {
                    r.Stop();
                    owner.m_coroutines.Remove(r);
                }
            }
        }

        private static void StepCoroutines()
        {
            foreach (Object o in LiveSnapshot())
            {
                if (!(o is MonoBehaviour mb) || mb.m_destroyed || mb.m_coroutines.Count == 0)
                {
                    continue;
                }
                foreach (CoroutineRunner r in mb.m_coroutines.ToArray())
                {
                    if (mb.m_destroyed)
                    {
                        break;
                    }
                    if (!r.Done && r.Ready())
                    {
                        r.Step();
                    }
                    if (r.Done)
                    {
                        mb.m_coroutines.Remove(r);
                    }
                }
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            owner.m_invokes.Add(new InvokeEntry(methodName, Time.time + Math.Max(0f, time), repeatRate));
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            owner.m_invokes.RemoveAll(e => methodName == null || e.MethodName == methodName);
        }

        private static void RunInvokes()
        {
            foreach (Object o in LiveSnapshot())
            {
                if (!(o is MonoBehaviour mb) || mb.m_destroyed || mb.m_invokes.Count == 0)
                {
                    continue;
                }
                foreach (InvokeEntry e in mb.m_invokes.ToArray())
                {
                    if (e.Due > Time.time || !mb.m_invokes.Contains(e) || mb.m_destroyed)
                    {
                        continue;
                    }
                    if (e.RepeatRate > 0f)
                    {
                        e.Due += e.RepeatRate;
                    }
                    else
                    {
                        mb.m_invokes.Remove(e);
                    }
                    CallMethod(mb, e.MethodName);
                }
            }
        }

        // ---- the frame ----

        private static void CallOnBehaviours(string message, bool onlyStarted)
        {
            foreach (Object o in LiveSnapshot())
            {
                if (o is MonoBehaviour mb && !mb.m_destroyed && !mb.m_destroyPending && mb.isActiveAndEnabled && (!onlyStarted || mb.m_started))
                {
                    SendMessage(mb, message);
                }
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Object o in LiveSnapshot())
                {
                    if (o is MonoBehaviour mb && !mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled)
                    {
                        mb.m_started = true;
                        any = true;
                        SendMessage(mb, "Start");
                    }
                }
            }
        }

        internal static void Tick(float deltaTime)
        {
            s_tickDepth++;
            try
            {
                // Unity's loop also runs FixedUpdate and physics steps. No step here calls
                // FixedUpdate, so such methods never run.
                Time.Advance(deltaTime);
                RunStarts();
                BeforeUpdate?.Invoke();
                CallOnBehaviours("Update", true);
                AfterUpdate?.Invoke();
                RunInvokes();
                StepCoroutines();
                CallOnBehaviours("LateUpdate", true);
            }
            finally
            {
                s_tickDepth--;
            }
            if (s_tickDepth == 0)
            {
                FlushDestroys();
            }
        }

        internal static void Reset()
        {
            foreach (Object o in LiveSnapshot())
            {
                if (o is GameObject go && ReferenceEquals(go.transform.parent, null))
                {
                    DestroyNow(go);
                }
            }
            foreach (Object o in LiveSnapshot())
            {
                DestroyNow(o);
            }
            lock (Sync)
            {
                s_live.Clear();
                s_destroyQueue.Clear();
                s_delayedDestroys.Clear();
            }
            Time.ResetClock();
            Resetting?.Invoke();
        }
    }

    internal sealed class InvokeEntry
    {
        internal readonly string MethodName;
        internal float Due;
        internal readonly float RepeatRate;

        internal InvokeEntry(string methodName, float due, float repeatRate)
        {
            MethodName = methodName;
            Due = due;
            RepeatRate = repeatRate;
        }
    }

    /// <summary>One coroutine: a stack of enumerators (nested IEnumerator yields) and what it waits for.</summary>
    internal sealed class CoroutineRunner
    {
        private readonly MonoBehaviour m_owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_wait;
        private float m_resumeAt;
        private int m_yieldFrame;

        internal readonly IEnumerator Root;
        internal readonly Coroutine Handle;
        internal bool Done;

        internal CoroutineRunner(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            Root = routine;
            Handle = new Coroutine(this);
            m_stack.Push(routine);
        }

        internal string MethodName
        {
            get
            {
                string typeName = Root.GetType().Name;
                int start = typeName.IndexOf('<');
                int end = typeName.IndexOf('>');
                return start >= 0 && end > start ? typeName.Substring(start + 1, end - start - 1) : typeName;
            }
        }

        internal void Stop()
        {
            Done = true;
            m_stack.Clear();
        }

        internal bool Ready()
        {
            if (Time.frameCount <= m_yieldFrame)
            {
                return false;
            }
            switch (m_wait)
            {
                case null:
                    return true;
                case WaitForSeconds _:
                    return Time.time >= m_resumeAt;
                case Coroutine c:
                    return c.IsDone;
                // Any yielded value other than null, WaitForSeconds, Coroutine or a nested
                // enumerator resumes on the next frame here. Unity gives its other instructions
                // their own timing, such as WaitForEndOfFrame resuming later in the same frame.
                default:
                    return true;
            }
        }

        internal void Step()
        {
            m_wait = null;
            while (!Done && m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_wait = current;
                m_yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w)
                {
                    m_resumeAt = Time.time + w.Seconds;
                }
                else if (current is Coroutine c && c.IsDone)
                {
                    continue;
                }
                return;
            }
            Done = true;
        }
    }
}
