// Stand-in for Unity's coroutine handle and WaitForSeconds (no engine here): waits run on the simulated clock.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly CoroutineRunner m_runner;

        internal Coroutine(CoroutineRunner runner)
        {
            m_runner = runner;
        }

        internal bool IsDone
        {
            get { return m_runner.Done; }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
