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

        /// <summary>Messages of errors, exceptions and failed asserts only.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>Whether messages are also written to the console.</summary>
        public static bool echo = true;

        public static void ClearLogs()
        {
            logs.Clear();
            errors.Clear();
        }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (logs)
            {
                logs.Add(text);
                if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) errors.Add(text);
            }
            if (!echo) return;
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
