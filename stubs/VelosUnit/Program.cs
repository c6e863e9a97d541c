using System;
using System.Threading;

namespace VelosUnit
{
    public static class Program
    {
        /// <summary>
        /// VelosUnit.exe port user password [data.json]: serves on 127.0.0.1:port until killed.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: VelosUnit.exe port user password [data.json]");
                return 2;
            }
            var unit = new Unit(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? args[3] : null);
            unit.Start();
            Console.WriteLine("Velos unit stand-in on {0}", unit.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
