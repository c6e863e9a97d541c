/*
 * Writes timestamped log lines to a file named by OutFileLog in the application's base directory.
 * When LogToConsole is set, it also echoes each line to the console in a colour for its level.
 * Info lines are written only when LogInfo is true, while warnings and errors are always written.
 * Each call opens the file for append and closes it again, so no file handle is held between
 * calls.
 */
using System;
using System.IO;

namespace TaurusLibrary
{
    public static class Logger
    {
        /// <summary>
        /// Built once when the class is first used. The path is relative to the application base
        /// directory, not the current working directory.
        /// </summary>
        private static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, OutFileLog);
        public const string OutFileLog = "err_prc.2";

        public static bool LogInfo { get; set; }
        public static bool LogToConsole { get; set; }

        public static void Info(string msg, params object[] args)
        {
            if (!LogInfo) return;

            // msg is treated as a composite format string, so a literal brace in it must be
            // doubled or string.Format throws FormatException.
            msg = string.Format(msg, args);

            using (var sw = File.AppendText(FilePath))
            {
                // Uses the current culture's short date and time formats, so the timestamp has
                // minute resolution and its layout depends on the machine's settings.
                var timestamp = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " >";
                sw.WriteLine("CN Info: {0} {1}", timestamp, msg);
            }

            if (LogToConsole)
            {
                Console.ForegroundColor = ConsoleColor.Gray;
                Console.WriteLine("INFO: {0}", msg);
                Console.ResetColor();
            }
        }

        public static void Warn(string msg, params object[] args)
        {
            msg = string.Format(msg, args);

            using (var sw = File.AppendText(FilePath))
            {
                var timestamp = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " >";
                sw.WriteLine("CN Warn: {0} {1}", timestamp, msg);
            }

            if (LogToConsole)
            {
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine("WARN: {0}", msg);
                Console.ResetColor();
            }
        }

        public static void Error(string msg, params object[] args)
        {
            msg = string.Format(msg, args);

            using (var sw = File.AppendText(FilePath))
            {
                var timestamp = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " >";
                sw.WriteLine("CN Error: {0} {1}", timestamp, msg);
            }

            if (LogToConsole)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("ERRO: {0}", msg);
                Console.ResetColor();
            }
        }

        public static void Error(Exception e, string msg, params object[] args)
        {
            // The caller's message is formatted first and then passed in as an argument, so braces
            // in that result or in the exception text are not parsed a second time.
            Error("{0}{1}  {2} {3}", string.Format(msg, args), Environment.NewLine, e.Message, e.StackTrace);
        }
    }
}
