/*
 * Runs the external ISO32.exe program in a given directory, passes it the full paths of the DelPro
 * file pair, and waits for it to finish.
 */
using System.Diagnostics;
using System.IO;

namespace TaurusLibrary.IxleRa
{
    public static class DeLavalHelper
    {
        public const string InFileDeLaval = "delpro.out";
        public const string OutFileDeLaval = "delpro.in";

        public static void ExecuteDeLaval(string directory)
        {
            var proc = new Process();
            proc.StartInfo.WorkingDirectory = directory;
            proc.StartInfo.FileName = "ISO32.exe";
            // Both paths are wrapped in double quotes so that directories containing spaces still
            // form one argument each. The -O switch gets delpro.out and the -f switch gets
            // delpro.in.
            proc.StartInfo.Arguments = "-O \"" + Path.Combine(directory, InFileDeLaval) + "\" -f \"" + Path.Combine(directory, OutFileDeLaval) + "\"";
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                proc.Start();
                // Blocks with no timeout until the process exits.
                proc.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // A Win32Exception on start is logged as a warning and swallowed, so the caller
                // carries on without being told the program did not run.
                Logger.Warn("External process ISO32.exe does not exist in {0}", directory);
            }
            finally
            {
                proc.Dispose();
            }
        }
    }
}
