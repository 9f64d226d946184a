/*
 * Tests an SmcChiller driver against an SmcChillerDevice whose Registers array the test reads and
 * writes, going through a Rig that builds the device and activates the driver. Device-side
 * register values must show up in the monitoring items, and driver commands must land in the
 * device registers. Failures surface as return codes. Most tests set registers or config first,
 * then call _Rig.Activate, then exercise the driver. The BCC/NAK and dropped-line tests point the
 * driver's port at a local TcpListener instead, so the test supplies or cuts the bytes on the
 * line. xUnit builds a fresh instance per test and disposes it afterwards, so no state carries
 * over.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Aurora.Api.Devices;
using ChillerDevice;
using Xunit;

namespace AuroraChiller.Tests
{
    public class SmcChillerTests : IDisposable
    {
        readonly SmcChiller.Config _Config = SmcChiller.Config.CreateDefault();
        readonly SmcChiller _Chiller = new SmcChiller(Rig<SmcChillerDevice>.DEVICE_ID, 0);
        readonly Rig<SmcChillerDevice> _Rig;

        public SmcChillerTests()
        {
            // Field initializers run before this body, so _Chiller and _Config already exist when
            // the Rig is built around them.
            _Rig = new Rig<SmcChillerDevice>(port => new SmcChillerDevice(port), _Chiller, _Config);
        }

        public void Dispose()
        {
            _Rig.Dispose();
        }

        /// <summary>
        /// This is the device's live array: a write here changes what the next poll reads, and
        /// driver writes can be asserted here.
        /// </summary>
        int[] Registers => _Rig.Device.Registers;

        SmcChillerMonitoringItems Poll()
        {
            // Updating first makes the returned items reflect the registers as they stand now.
            _Chiller.UpdateMonitoringItems();
            return (SmcChillerMonitoringItems)_Chiller.GetMonitoringItems();
        }

        [Fact]
        public void MonitoringHoldsTheDeviceRegisters()
        {
            // Registers hold tenths of a degree, so 235 must read back as 23.5 and 200 as 20.0.
            Registers[SmcChillerDevice.REG_DISCHARGE_TEMP] = 235;
            Registers[SmcChillerDevice.REG_SET_TEMP] = 200;
            Registers[SmcChillerDevice.REG_STATUS] = 0x0201;
            // 1 << i gives 1, 2, 4, 8, a distinct bit per alarm register, so a swapped
            // register-to-field mapping would fail the check below.
            for (int i = 0; i < 4; i++)
                Registers[SmcChillerDevice.REG_ALARM1 + i] = 1 << i;
            Assert.Equal(0, _Rig.Activate());

            var items = Poll();

            Assert.Equal(23.5, items.CurrentTemp);
            Assert.Equal(20.0, items.TargetTemp);
            Assert.Equal(0x0201, items.Status);
            Assert.Equal(new[] { 1, 2, 4, 8 }, new[] { items.AlamSt1, items.AlamSt2, items.AlamSt3, items.AlamSt4 });
            Assert.Equal(eTemperatureStatus.OK, items.TempStatus);
        }

        [Fact]
        public void SetTargetTempReachesTheSetRegistersAndComesBackOnTheNextPoll()
        {
            Assert.Equal(0, _Rig.Activate());

            Assert.Equal(0, _Chiller.SetTargetTemp(18.5));
            // The same tenths scale applies on the write path: 18.5 is stored as 185.
            Assert.Equal(185, Registers[SmcChillerDevice.REG_SET_TEMP]);
            Assert.Equal(18.5, Poll().TargetTemp);

            // The channel overload writes its own register, not REG_SET_TEMP.
            Assert.Equal(0, _Chiller.SetTargetTemp("CH1", 12.5));
            Assert.Equal(125, Registers[SmcChillerDevice.REG_CH1_SET_TEMP]);
        }

        [Fact]
        public void RunStartAndStopReachTheRunCommandAndTheRunBit()
        {
            // Before activation the call fails with -4000000 instead of writing anything.
            Assert.Equal(-4000000, _Chiller.SetRunStart(true));
            Assert.Equal(0, _Rig.Activate());

            Assert.Equal(0, _Chiller.SetRunStart(true));
            Assert.Equal(1, Registers[SmcChillerDevice.REG_RUN]);
            // Bit 0 of Status follows the run register on the next poll.
            Assert.Equal(1, Poll().Status & 1);
            Assert.True(_Chiller.GetChillerRunningFlag());
            Assert.True(_Chiller.GetAllRequestStatus("0"));

            _Chiller.SetRunStart(false);
            Assert.Equal(0, Registers[SmcChillerDevice.REG_RUN]);
            Assert.Equal(0, Poll().Status & 1);
            Assert.False(_Chiller.GetChillerRunningFlag());
            Assert.False(_Chiller.GetAllRequestStatus("0"));

            _Chiller.RequestTest();
            // RequestTest writes 2 to the same run register that start and stop set to 1 and 0.
            Assert.Equal(2, Registers[SmcChillerDevice.REG_RUN]);
            Assert.True(_Chiller.GetAllRequestStatus("1"));
        }

        [Fact]
        public void KeyLockIsWrittenAndReadBackAndARefusedValueFails()
        {
            Assert.Equal(0, _Rig.Activate());

            Assert.Equal(0, _Chiller.SetKeyLockSetting(1));
            Assert.Equal(0, _Chiller.ReadKeyLockSetting(out int value));
            Assert.Equal(1, value);

            // A value of 2 is refused with -1000000, and the device keeps the 1 written before.
            Assert.Equal(-1000000, _Chiller.SetKeyLockSetting(2));
            Assert.Equal(1, _Rig.Device.KeyLock);
        }

        [Fact]
        public void SaveDataIsAcknowledged()
        {
            Assert.Equal(0, _Rig.Activate());

            Assert.Equal(0, _Chiller.SaveData());
            Assert.Equal(1, _Rig.Device.SaveCount);
        }

        [Fact]
        public void ActivationRefusesASlaveAddressOutsideOneTo99()
        {
            // Both values lie just outside 1..99; each fails with -1000000 and leaves the driver
            // unactivated.
            _Config.SlaveAddress = 0;
            Assert.Equal(-1000000, _Rig.Activate());
            _Config.SlaveAddress = 100;
            Assert.Equal(-1000000, _Rig.Activate());
            Assert.False(_Chiller.IsActivated);
        }

        [Fact]
        public void SimulationOpensNoPortAndReadsNearTheSetTemperature()
        {
            _Config.IsSimul = true;
            ((SerialConnConfig)_Config.ConnConfig).PortName = null;
            Assert.Equal(0, _Rig.Activate());
            Assert.False(_Chiller.IsConnected());
            Assert.Equal(0, _Chiller.GetTargetTemp(1, out double start));
            Assert.Equal(10.0, start);

            Assert.Equal(0, _Chiller.SetTargetTemp(30.0));
            Assert.Equal(0, _Chiller.GetTargetTemp(1, out double target));
            Assert.Equal(0, _Chiller.GetCurrentTemp(1, out double current));
            Assert.Equal(30.0, target);
            // The simulated reading only has to land within 5.0 of the new 30.0 target.
            Assert.InRange(current, 25.0, 35.0);
        }

        [Theory]
        [InlineData(250, eTemperatureStatus.OK)]
        [InlineData(251, eTemperatureStatus.WARNING_HIGH)]
        [InlineData(300, eTemperatureStatus.WARNING_HIGH)]
        [InlineData(301, eTemperatureStatus.ERROR_HIGH)]
        [InlineData(150, eTemperatureStatus.OK)]
        [InlineData(149, eTemperatureStatus.WARNING_LOW)]
        [InlineData(100, eTemperatureStatus.WARNING_LOW)]
        [InlineData(99, eTemperatureStatus.ERROR_LOW)]
        public void TemperatureStatusIsRatedAtAndPastTheWarningAndErrorRanges(int current, eTemperatureStatus expected)
        {
            // The target is 20.0. Current values of 25.0 and 15.0 are OK, 25.1..30.0 and
            // 10.0..14.9 warn, and 30.1 or 9.9 is an error, so the bands are 5.0 and 10.0 either
            // side of the target.
            Registers[SmcChillerDevice.REG_SET_TEMP] = 200;
            Registers[SmcChillerDevice.REG_DISCHARGE_TEMP] = current;
            Assert.Equal(0, _Rig.Activate());

            Assert.Equal(expected, Poll().TempStatus);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AReplyWithAWrongBccOrWithNakFails(bool nak)
        {
            // A line that gives one fixed simple-protocol reply to the save frame.
            var reply = Encoding.ASCII.GetBytes("\x02" + "01\x06STR00000\x03 ");
            // The bytes are laid out as STX at 0, address at 1..2, ACK at 3, payload at 4..11, ETX
            // at 12 and BCC at 13; the NAK case replaces the ACK and the first payload byte.
            if (nak)
            {
                reply[3] = SmcChiller.BYTE_NAK;
                reply[4] = (byte)'1';
            }
            // The BCC is the XOR of bytes 0..12, from STX through ETX.
            reply[13] = reply.Take(13).Aggregate((byte)0, (bcc, b) => (byte)(bcc ^ b));
            if (!nak)
                reply[13] ^= 0xFF;
            var line = Line();
            try
            {
                // Activation comes before AcceptTcpClient. The driver's connection waits in the
                // started listener's backlog until it is accepted.
                Assert.Equal(0, _Rig.Activate());
                using (var client = line.AcceptTcpClient())
                {
                    client.GetStream().Write(reply, 0, reply.Length);

                    Assert.Equal(-1000000, _Chiller.SaveData());
                }
            }
            finally
            {
                line.Stop();
            }
        }

        [Fact]
        public void ALineThatDropsFailsTheExchange()
        {
            var line = Line();
            try
            {
                Assert.Equal(0, _Rig.Activate());
                using (var client = line.AcceptTcpClient())
                {
                    // A zero linger time makes disposing the client reset the connection rather
                    // than close it gracefully.
                    client.Client.LingerState = new LingerOption(true, 0);
                }
                // This gives the reset time to reach the driver's side before the next exchanges.
                Thread.Sleep(200);

                Assert.Equal(-4000000, _Chiller.ReadKeyLockSetting(out _));
                Assert.Equal(-4000000, _Chiller.SaveData());
            }
            finally
            {
                line.Stop();
            }
        }

        /// <summary>
        /// A line on a free port of this machine, where the driver's port points.
        /// </summary>
        TcpListener Line()
        {
            var line = new TcpListener(IPAddress.Loopback, 0);
            line.Start();
            ((SerialConnConfig)_Config.ConnConfig).PortName = "127.0.0.1:" + ((IPEndPoint)line.LocalEndpoint).Port;
            return line;
        }
    }
}
