/*
 * Drives the device and firmware services over a channel from the shared UnitFixture. It checks
 * both the values they return and the calls the unit recorded, including the order of those calls.
 * Property reads and writes go to the one logical address the unit reports for host "velos".
 */
using System.Linq;
using com.obrovan.dweb.services.devices;
using com.obrovan.dweb.services.firmware;
using com.obrovan.dweb.util;
using Xunit;

namespace Tests
{
    public class DeviceTests : IClassFixture<UnitFixture>
    {
        private readonly UnitFixture _unit;
        private readonly HostName _host = new HostName("velos");

        public DeviceTests(UnitFixture unit)
        {
            _unit = unit;
        }

        [Fact]
        public void DeviceServiceReadsAndSetsProperties()
        {
            var devices = new DeviceService(_unit.Connect());

            var address = devices.GetLogicalAddresses(_host).Single();
            Assert.Equal("MPC", address.DeviceType);
            // -56 on the wire is the unsigned byte 200.
            Assert.Equal(200, devices.GetINT8UProperty(_host, new DeviceAddress(address.Address), 5, 0, 2));
            // 65535 does not fit a signed 16-bit value, so it goes out as -1, which the check of
            // the recorded call below expects.
            devices.SetINT16UProperty(_host, new DeviceAddress(address.Address), 5, 0, 3, 65535);

            Assert.Contains(_unit.Unit.Calls, c => c.StartsWith("devices.set_short_property") && c.EndsWith(",5,0,3,-1]"));
        }

        [Fact]
        public void FirmwareProxyListsAddsRemovesAndQueues()
        {
            var firmware = new FirmwareServiceProxy(_unit.Connect());

            Assert.Equal(new[] { "mpc_1.2.bin", "mpc_1.3.bin" }, firmware.GetFileList(_host, "mpc"));
            firmware.AddFile(_host, "mpc_1.4.bin", new byte[] { 1, 2 });
            firmware.RemoveFile(_host, "mpc_1.2.bin");
            firmware.StartDownload(_host, new DeviceAddress(1));
            Assert.Equal(1, firmware.GetDownloadQueue(_host).Single().Address);

            var calls = _unit.Unit.Calls;
            Assert.Contains(calls, c => c.StartsWith("firmware.add_file") && c.Contains("\"mpc_1.4.bin\""));
            Assert.Contains(calls, c => c.StartsWith("firmware.remove_file") && c.Contains("\"mpc_1.2.bin\""));
            // FindIndex returns -1 when no call matches, so queued must be at least 0 before the
            // start call is required to come after it.
            var queued = calls.FindIndex(c => c.StartsWith("firmware.queue_download") && c.EndsWith(",\"1.3\"]"));
            Assert.True(queued >= 0 && calls.FindIndex(c => c.StartsWith("firmware.start_queued_downloads")) > queued);
        }
    }
}
