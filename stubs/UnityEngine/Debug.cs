// Stand-in for Unity's UnityEngine.Debug and ILogger (no engine here): writes to the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has an Assert member, so these members' numeric values differ from
    /// Unity's.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public sealed class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        internal void Log(LogType logType, object message)
        {
            if (!logEnabled)
            {
                return;
            }
            string text = message == null ? "Null" : message.ToString();
            switch (logType)
            {
                case LogType.Log:
                    Console.WriteLine(text);
                    break;
                case LogType.Warning:
                    Console.WriteLine("Warning: " + text);
                    break;
                default:
                    Console.Error.WriteLine(logType + ": " + text);
                    break;
            }
        }
    }

    public static class Debug
    {
        private static readonly Logger s_logger = new Logger();

        public static ILogger logger
        {
            get { return s_logger; }
        }

        public static bool isDebugBuild
        {
            // Fixed at true here; in Unity it depends on the build.
            get { return true; }
        }

        public static void Log(object message)
        {
            s_logger.Log(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            s_logger.Log(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            s_logger.Log(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            s_logger.Log(LogType.Exception, exception);
        }
    }
}
