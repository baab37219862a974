// Stand-in for UnityEngine's Debug: each log call writes one line to standard output ([log]/[warn]/[error]).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write("[log] ", message);
        public static void LogWarning(object message) => Write("[warn] ", message);
        public static void LogError(object message) => Write("[error] ", message);
        /// <summary>One line on stdout; the stack trace goes to stderr.</summary>
        public static void LogException(Exception e)
        {
            var frame = e.StackTrace?.Split('\n')[0].Trim();
            Write("[error] ", $"{e.GetType().Name}: {e.Message}{(frame != null ? " (" + frame + ")" : "")}");
            Console.Error.WriteLine(e);
        }
        static void Write(string prefix, object message) =>
            Console.Out.WriteLine(prefix + (message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", "\\n"));
    }
}
