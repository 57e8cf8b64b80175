// Stand-in for UnityEngine.Debug: messages go to the console and to lists a host or test can read;
// drawing calls draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static partial class Debug
    {
        /// <summary>Every message logged (all kinds), in order.</summary>
        public static readonly List<string> logs = new List<string>();

        /// <summary>The kind of each entry of <see cref="logs"/>, at the same index.</summary>
        public static readonly List<LogType> logTypes = new List<LogType>();

        /// <summary>Messages of errors, exceptions and failed asserts only.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>Whether messages are also written to the console.</summary>
        public static bool echo = true;

        public static bool isDebugBuild => true;

        public static void ClearLogs()
        {
            logs.Clear();
            logTypes.Clear();
            errors.Clear();
        }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (logs)
            {
                logs.Add(text);
                logTypes.Add(type);
                if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) errors.Add(text);
            }
            if (!echo) return;
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }

        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }
}
