/*
 * Starts a VelosUnit.Unit with fixed credentials and the sample data on a loopback port, hands out
 * DWebChannel connections polled until discovered, and disposes both at the end; test
 * parallelization is turned off for the whole assembly.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.obrovan.dweb.interfacing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the unit stand-in with the sample data on a free loopback port, and connects a channel
    /// to it the way the programs do.
    /// </summary>
    public sealed class UnitFixture : IDisposable
    {
        public const string User = "admin";
        public const string Password = "secret";

        public UnitFixture()
        {
            Unit = new VelosUnit.Unit(FreePort(), User, Password, "sample.json");
            Unit.Start();
        }

        public VelosUnit.Unit Unit { get; }

        public static int FreePort()
        {
            // Port 0 lets the OS choose an unused port, and stopping the listener frees it for the
            // unit to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public DWebChannel Connect(string password = Password)
        {
            var channel = DWebChannel.Create(Unit.Url, User, password);
            // The wait result is ignored, so after 5000 ms the channel is returned even if
            // discovery has not finished.
            WaitFor(() => channel.IsDiscovered, 5000);
            return channel;
        }

        /// <summary>
        /// With 120 ms, the condition is checked after about 0, 50, 100 and 150 ms, then once more
        /// for the result.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            for (var waited = 0; !condition() && waited < milliseconds; waited += 50)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        public void Dispose()
        {
            DWebChannel.Destroy();
            Unit.Dispose();
        }
    }
}
