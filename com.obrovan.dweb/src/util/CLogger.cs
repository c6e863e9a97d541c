/*
 * Writes log lines to standard error when their level passes the shared Level, which starts at
 * LEVEL_ERROR.
 */
using System;

namespace com.obrovan.dweb.util
{
    public static class CLogger
    {
        public static LogLevel Level { get; set; } = LogLevel.LEVEL_ERROR;

        public static void Info(Type source, string msg)
        {
            Write(LogLevel.LEVEL_INFO, source, msg);
        }

        public static void Error(Type source, string msg)
        {
            Write(LogLevel.LEVEL_ERROR, source, msg);
        }

        private static void Write(LogLevel level, Type source, string msg)
        {
            // Written when Level is at or above the message level; with the default Level, Error
            // messages always pass.
            if (Level >= level)
            {
                // With a null source, the name field is left empty.
                Console.Error.WriteLine("{0} {1}: {2}", level, source?.Name, msg);
            }
        }
    }
}
