// Stand-in for Unity's frame loop (no engine here): the host (tests, example program) ticks frames.
using System;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>One frame: Start (behaviours not yet started, active and enabled), Update, tweens, due invokes, coroutines, LateUpdate, then the destroys asked for during the frame.</summary>
        public static void Tick(float deltaTime = 1f / 60f)
        {
            Engine.Tick(deltaTime);
        }

        /// <summary>Destroys every live object and sets the clock back to zero.</summary>
        public static void Reset()
        {
            Engine.Reset();
        }

        /// <summary>Ticks until done() or maxFrames frames have passed; answers done().</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                Engine.Tick(1f / 60f);
            }
            return done();
        }
    }

    /// <summary>The simulated clock; EngineLoop.Tick advances it.</summary>
    public static class Time
    {
        private static readonly object s_sync = new object();
        private static double s_time;

        public static float time => (float)s_time;
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            lock (s_sync)
            {
                frameCount++;
                deltaTime = dt;
                s_time += dt;
            }
        }

        internal static void ResetClock()
        {
            lock (s_sync)
            {
                frameCount = 0;
                deltaTime = 0f;
                s_time = 0.0;
            }
        }
    }
}
