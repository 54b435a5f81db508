// Stand-in for Unity's frame loop (no engine here): the host (tests, example program) ticks frames.
using System;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>One frame: Start (not yet started, active and enabled), Update, due invokes, coroutines, LateUpdate, end-of-frame coroutines, then pending destroys.</summary>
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

    public static class Time
    {
        private static readonly object s_sync = new object();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            lock (s_sync)
            {
                frameCount++;
                unscaledDeltaTime = dt;
                unscaledTime += dt;
                realtimeSinceStartup += dt;
                deltaTime = dt * timeScale;
                time += deltaTime;
                timeSinceLevelLoad += deltaTime;
            }
        }

        internal static void ResetClock()
        {
            lock (s_sync)
            {
                frameCount = 0;
                time = 0f;
                deltaTime = 0f;
                unscaledTime = 0f;
                unscaledDeltaTime = 0f;
                realtimeSinceStartup = 0f;
                timeSinceLevelLoad = 0f;
                timeScale = 1f;
            }
        }
    }
}
