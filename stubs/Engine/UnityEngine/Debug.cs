// Stand-in for UnityEngine.Debug, ILogger and LogType: messages go to standard error.
using System;

namespace UnityEngine
{
    /// <summary>
    /// This enum lacks Unity's Assert and Log, so Warning is 1 and Exception is 2 here, where Unity
    /// has 2 and 4.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Exception,
    }

    public interface ILogger
    {
        void Log(LogType logType, object message);
    }

    public class Logger : ILogger
    {
        public void Log(LogType logType, object message)
        {
            Console.Error.WriteLine("[" + logType + "] " + message);
        }
    }

    public static class Debug
    {
        public static ILogger logger { get; } = new Logger();

        public static void LogWarning(object message)
        {
            logger.Log(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            logger.Log(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            logger.Log(LogType.Exception, exception);
        }
    }
}
