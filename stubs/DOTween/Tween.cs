// Stand-in for DOTween's DG.Tweening core types (no engine here): a tween sets its end value at once; its OnComplete runs on the next EngineLoop.Tick.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only a few of DOTween's Ease values exist in this stub.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        InOutSine,
        InOutExpo,
        InOutCirc
    }

    /// <summary>
    /// Only Yoyo exists here; DOTween's LoopType also has Restart and Incremental.
    /// </summary>
    public enum LoopType
    {
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public abstract class Tween
    {
        internal object target;
        internal TweenCallback onComplete;
        internal Sequence owner;
        internal int loops = 1;
        internal bool killed;
        internal bool completed;

        internal bool Endless
        {
            get { return loops < 0; }
        }

        internal virtual void DoComplete()
        {
            if (killed || completed)
            {
                return;
            }
            completed = true;
            onComplete?.Invoke();
        }

        internal void DoKill()
        {
            if (killed)
            {
                return;
            }
            killed = true;
            DOTween.Remove(this);
        }

        internal bool TargetDestroyed
        {
            get { return target is UnityEngine.Object o && o == null; }
        }
    }

    public class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<object> items = new List<object>();

        internal override void DoComplete()
        {
            if (killed || completed)
            {
                return;
            }
            foreach (object item in items.ToArray())
            {
                if (item is Tween t)
                {
                    t.DoComplete();
                }
            }
            base.DoComplete();
        }
    }

    public static class DOTween
    {
        private static readonly object s_sync = new object();
        private static readonly List<Tween> s_active = new List<Tween>();

        static DOTween()
        {
            UnityEngine.Engine.AfterUpdate += Update;
            UnityEngine.Engine.Resetting += Clear;
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            lock (s_sync)
            {
                s_active.Add(tween);
            }
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            lock (s_sync)
            {
                s_active.Remove(tween);
            }
        }

        private static Tween[] Snapshot()
        {
            lock (s_sync)
            {
                return s_active.ToArray();
            }
        }

        /// <summary>
        /// A tween completes and is killed on the next engine update, whatever its duration or
        /// delay, whereas DOTween waits for both to pass.
        /// </summary>
        private static void Update()
        {
            foreach (Tween t in Snapshot())
            {
                if (t.killed || t.completed || t.owner != null || t.Endless)
                {
                    continue;
                }
                try
                {
                    if (t.TargetDestroyed)
                    {
                        t.DoKill();
                        continue;
                    }
                    t.DoComplete();
                    t.DoKill();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }

        private static void Clear()
        {
            lock (s_sync)
            {
                s_active.Clear();
            }
        }
    }
}
