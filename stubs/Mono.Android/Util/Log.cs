// Part of the stand-in for Mono.Android: Android.Util.Log, the system log. Here the log is standard error.
using System;

namespace Android.Util
{
    /// <summary>
    /// Writes to the system log.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Writes an error line as logcat shows it: <c>E/tag: message</c>.
        /// </summary>
        public static int Error(string tag, string msg)
        {
            var line = "E/" + tag + ": " + msg;
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
