// Stand-in for the Unity engine: Debug (console output) and UnityException (not the real engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Each message is written as one console line, prefixed by its level. The context object,
    /// which Unity uses to highlight the sender, is ignored here.
    /// </summary>
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        private static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock)
            {
                Console.WriteLine(level == null ? text : level + ": " + text);
            }
        }

        public static void Log(object message)
        {
            Write(null, message);
        }

        public static void Log(object message, Object context)
        {
            Write(null, message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception", exception);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
