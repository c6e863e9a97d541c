/*
 * Checks that a channel to the unit held by the shared UnitFixture reaches the discovered state
 * and reports the unit's version and build number. It also checks that the channel records an
 * error code when the password is wrong or nothing listens on the port. Channels come from the
 * fixture's Connect, from DWebChannel.Create, or from a DWebChannelComponent wired to the
 * Discovered event.
 */
using System;
using com.obrovan.dweb.interfacing;
using Xunit;

namespace Tests
{
    public class ConnectionTests : IClassFixture<UnitFixture>
    {
        private readonly UnitFixture _unit;

        public ConnectionTests(UnitFixture unit)
        {
            _unit = unit;
        }

        [Fact]
        public void ChannelIsDiscoveredWithTheUnitsVersion()
        {
            var channel = _unit.Connect();

            Assert.True(channel.IsDiscovered);
            Assert.Equal(584, channel.Version);
            Assert.Equal(1, channel.BuildNumber);

            // a version without a build number
            using (var unit = new UnitFixture())
            {
                // A fresh fixture is used so the changed version never reaches the shared unit the
                // other tests connect to. A three-part version string gives BuildNumber 0.
                unit.Unit.Version = "5.84.2";
                channel = unit.Connect();
                Assert.True(channel.IsDiscovered);
                Assert.Equal(0, channel.BuildNumber);
            }
        }

        [Fact]
        public void WrongPasswordStaysUndiscovered()
        {
            var channel = _unit.Connect("wrong");

            Assert.False(channel.IsDiscovered);
            Assert.Equal(ConnectionErrorCodes.InvalidUserNamePassword, channel.ErrorCode);
        }

        [Fact]
        public void NoUnitOnThePortStaysUndiscovered()
        {
            var channel = DWebChannel.Create(new Uri($"http://127.0.0.1:{UnitFixture.FreePort()}/"), "admin", "secret");

            // Create returns before discovery has ended, so the test polls until ErrorCode leaves
            // NoError, for at most 5000 ms.
            UnitFixture.WaitFor(() => channel.ErrorCode != ConnectionErrorCodes.NoError, 5000);
            Assert.False(channel.IsDiscovered);
            Assert.Equal(ConnectionErrorCodes.NoMainUnit, channel.ErrorCode);
        }

        [Fact]
        public void ComponentConnectsAndRaisesDiscovered()
        {
            // Stays null until the Discovered event fires, so the wait below tells a missing event
            // apart from one that reported false.
            bool? discovered = null;
            using (var component = new DWebChannelComponent { URL = _unit.Unit.Url, User = UnitFixture.User, Password = UnitFixture.Password })
            {
                component.Discovered += found => discovered = found;
                component.Connect();

                Assert.True(UnitFixture.WaitFor(() => discovered == true, 5000));
                Assert.True(component.Channel.IsDiscovered);
            }
        }
    }
}
