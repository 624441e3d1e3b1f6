/*
 * Writes lines of the form class.method: text to the console; a null class or method name leaves
 * that part empty, as string.Format prints null as nothing.
 */
using System;

namespace MobileControls.Common.Utils
{
    public static class Logger
    {
        public static void LogException(Exception ex, string method = null, string className = null)
        {
            Console.WriteLine(string.Format("{0}.{1}: {2}", className, method, ex));
        }

        public static void LogEvent(string message, string method, string className)
        {
            Console.WriteLine(string.Format("{0}.{1}: {2}", className, method, message));
        }
    }
}
