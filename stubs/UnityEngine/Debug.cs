// Stand-in for the Unity engine (not rebuilt): logging through Debug.logger.logHandler.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
    }

    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler) { this.logHandler = logHandler; }
        public ILogHandler logHandler { get; set; }

        public void LogFormat(LogType logType, Object context, string format, params object[] args) =>
            logHandler.LogFormat(logType, context, format, args);

        public void LogException(Exception exception, Object context) => logHandler.LogException(exception, context);
    }

    class ConsoleLogHandler : ILogHandler
    {
        public void LogFormat(LogType logType, Object context, string format, params object[] args) =>
            Console.WriteLine((logType == LogType.Log ? "" : logType + ": ") + string.Format(format, args));

        public void LogException(Exception exception, Object context) => Console.WriteLine("Exception: " + exception);
    }

    public static class Debug
    {
        internal static readonly ILogHandler DefaultHandler = new ConsoleLogHandler();
        public static ILogger logger { get; } = new Logger(DefaultHandler);
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context) => logger.LogException(exception, context);
        public static void Break() { }

        static void Write(LogType type, object message) =>
            logger.LogFormat(type, null, "{0}", message == null ? "Null" : message.ToString());
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() => new System.Diagnostics.StackTrace(1, true).ToString();
    }
}
