// Stand-in for Unity's UnityEngine.Random (no engine here): its own System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly object s_sync = new object();
        private static System.Random s_random = new System.Random();

        /// <summary>Upper bound excluded (answers min when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            lock (s_sync)
            {
                return s_random.Next(min, max);
            }
        }

        /// <summary>Both bounds included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value
        {
            get
            {
                lock (s_sync)
                {
                    return (float)(s_random.Next(0, 16777217) / 16777216.0);
                }
            }
        }
    }
}
