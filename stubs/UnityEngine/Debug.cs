// Stand-in for Unity's Debug: prints to the console with its level and keeps the lines for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> Lines = new List<string>();
        public static Action<string> Output = Console.WriteLine;

        static void Write(string level, object message)
        {
            string line = level + message;
            Lines.Add(line);
            Output(line);
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception);
        }
    }
}
