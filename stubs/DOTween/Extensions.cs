// Stand-in for DOTween's settings and control extensions (no engine here): the loop count is kept, ease and delay accepted, callbacks run as the stand-in's timing says.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops;
            }
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return Add(s, t);
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            return Add(s, t);
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            return s;
        }

        private static Sequence Add(Sequence s, Tween t)
        {
            if (s != null && t != null)
            {
                t.owner = s;
                DOTween.Remove(t);
                s.items.Add(t);
            }
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Runs OnComplete at once (if not run yet) and ends the tween.</summary>
        public static void Complete(this Tween t)
        {
            if (t == null || t.killed)
            {
                return;
            }
            t.DoComplete();
            t.DoKill();
        }

        /// <summary>Ends the tween; its OnComplete runs only when complete is true.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (complete)
            {
                t.DoComplete();
            }
            t.DoKill();
        }
    }
}
