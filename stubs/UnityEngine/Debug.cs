// Stand-in for Unity's Debug: each call prints one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write("", message);

        public static void LogWarning(object message) => Write("Warning: ", message);

        public static void LogError(object message) => Write("Error: ", message);

        public static void LogException(Exception exception) => Write("Exception: ", exception);

        private static void Write(string prefix, object message)
        {
            // Line breaks are turned into spaces, unlike Unity, which keeps multi-line messages
            // whole.
            string text = (prefix + (message == null ? "Null" : message.ToString())).Replace("\r", " ").Replace("\n", " ");
            lock (Console.Out) Console.Out.WriteLine(text);
        }
    }
}
