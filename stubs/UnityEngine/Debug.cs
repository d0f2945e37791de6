// Stand-in for Unity's Debug: each call prints one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write("", message);

        public static void Log(object message, Object context) => Write("", message);

        public static void LogWarning(object message) => Write("Warning: ", message);

        public static void LogWarning(object message, Object context) => Write("Warning: ", message);

        public static void LogError(object message) => Write("Error: ", message);

        public static void LogError(object message, Object context) => Write("Error: ", message);

        public static void LogException(Exception exception) => Write("Exception: ", exception);

        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));

        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void Break()
        {
        }

        private static void Write(string prefix, object message)
        {
            string text = (prefix + (message == null ? "Null" : message.ToString())).Replace("\r", " ").Replace("\n", " ");
            lock (Console.Out) Console.Out.WriteLine(text);
        }
    }
}
