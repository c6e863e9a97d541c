/*
 * Stand-in for the Velos herd management unit: starts Unit (see Unit.cs) on 127.0.0.1 for runs and
 * tests on this machine only. It is not the unit.
 */
using System;
using System.Threading;

namespace VelosUnit
{
    public static class Program
    {
        /// <summary>
        /// VelosUnit.exe port user password [data.json [udn friendly-name [presentation-url]]]: serves on
        /// 127.0.0.1:port until killed; with a udn it also answers SSDP searches on loopback.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: VelosUnit.exe port user password [data.json [udn friendly-name [presentation-url]]]");
                return 2;
            }
            var unit = new Unit(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? args[3] : null);
            unit.Start();
            if (args.Length > 5)
            {
                unit.AnnounceAs(args[4], args[5], args.Length > 6 ? new Uri(args[6]) : unit.Url);
            }
            Console.WriteLine("Velos unit stand-in on {0}", unit.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
