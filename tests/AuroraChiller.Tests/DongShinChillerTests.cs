/*
 * Drives DongShinChiller against an in-memory DongShinChillerDevice through Rig, which registers
 * the driver with a device manager whose port name points at the device's port. xUnit builds a new
 * instance for each test, so each test gets its own device and rig, and Dispose deactivates the
 * driver and stops the listener. Tests preload Items before Activate and inspect them afterwards.
 * Because set frames get no reply, a test follows its sets with a query before checking what the
 * device holds.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ChillerDevice;
using Xunit;

namespace AuroraChiller.Tests
{
    public class DongShinChillerTests : IDisposable
    {
        readonly DongShinChiller _Chiller = new DongShinChiller(Rig<DongShinChillerDevice>.DEVICE_ID);
        readonly Rig<DongShinChillerDevice> _Rig;

        public DongShinChillerTests()
        {
            // Port 0 lets the system choose a free port, which Rig then writes into the port name.
            _Rig = new Rig<DongShinChillerDevice>(port => new DongShinChillerDevice(port), _Chiller, DongShinChillerBase.Config.CreateDefault());
        }

        public void Dispose()
        {
            _Rig.Dispose();
        }

        string[] Items => _Rig.Device.Items;

        [Fact]
        public void SettersReachTheDevice()
        {
            Assert.Equal(0, _Rig.Activate());

            Assert.True(_Chiller.SetCooling(true));
            Assert.True(_Chiller.SetTargetTemp(-5.3));
            Assert.True(_Chiller.SetLowTemp1(10.0));
            Assert.True(_Chiller.SetLowTemp2(12.5));
            Assert.True(_Chiller.SetHighTemp1(25.0));
            Assert.True(_Chiller.SetHighTemp2(27.5));

            // Sets get no reply; a query after them makes sure the device has read them.
            Assert.Equal(27.5, _Chiller.GetHighTemp2());
            // The device stores "-1" for cooling on, and keeps each value as a sign and "00.0", so
            // -5.3 arrives as "-05.3".
            Assert.Equal(new[] { "-1", "-05.3", "+10.0", "+12.5", "+25.0", "+27.5" }, Items.Skip(1).Take(6));
        }

        [Fact]
        public void GettersReadBackWhatWasSetAndWhatTheDeviceHolds()
        {
            // The OP_GET constants serve here as indexes into Items, so this test relies on them
            // equalling the device's item codes.
            Items[DongShinChiller.OP_GET_CURRENT_TEMP] = "+21.5";
            Items[DongShinChiller.OP_GET_ERROR] = "1";
            Assert.Equal(0, _Rig.Activate());

            _Chiller.SetCooling(true);
            _Chiller.SetTargetTemp(5.3);
            _Chiller.SetLowTemp1(-2.0);
            _Chiller.SetLowTemp2(3.5);
            _Chiller.SetHighTemp1(30.0);
            _Chiller.SetHighTemp2(35.5);

            Assert.Equal(-1, _Chiller.GetCoolingOnStatus());
            Assert.Equal(5.3, _Chiller.GetTargetTemp());
            Assert.Equal(-2.0, _Chiller.GetLowTemp1());
            Assert.Equal(3.5, _Chiller.GetLowTemp2());
            Assert.Equal(30.0, _Chiller.GetHighTemp1());
            Assert.Equal(35.5, _Chiller.GetHighTemp2());
            Assert.Equal(21.5, _Chiller.GetCurrentTemp());
            Assert.Equal(1, _Chiller.GetError());

            _Chiller.SetCooling(false);
            // SetCooling(false) makes the device store "1", which reads back as 1.
            Assert.Equal(1, _Chiller.GetCoolingOnStatus());
            // "-0" is negative in form but must still read as 0.
            Items[DongShinChiller.OP_GET_ERROR] = "-0";
            Assert.Equal(0, _Chiller.GetError());
        }

        [Fact]
        public void ValuesGoAndComeBackWithAPointInAnyCultureAndOneOf100OrMoreIsRefused()
        {
            Assert.Equal(0, _Rig.Activate());
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator; the checks below expect a point on the
            // wire all the same.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(_Chiller.SetTargetTemp(-5.3));
                Assert.Equal(-5.3, _Chiller.GetTargetTemp());
                Assert.Equal("-05.3", Items[DongShinChiller.OP_GET_TARGET_TEMP]);

                // 100.0 needs three integer digits and does not fit a sign and "00.0". The refusal
                // leaves the item at its initial "+00.0".
                Assert.False(_Chiller.SetHighTemp1(100.0));
                Assert.Equal("+00.0", Items[DongShinChiller.OP_GET_HIGH_TEMP1]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// None of these strings is a number, and each must give the -1000000 value that stands for
        /// no reading.
        /// </summary>
        [Theory]
        [InlineData("1.2.3")]
        [InlineData(".5")]
        [InlineData("5.")]
        [InlineData("2x")]
        [InlineData("+")]
        public void AReplyThatIsNoNumberGivesNoReading(string data)
        {
            Items[DongShinChiller.OP_GET_CURRENT_TEMP] = data;
            Items[DongShinChiller.OP_GET_ERROR] = data;
            Assert.Equal(0, _Rig.Activate());

            Assert.Equal(-1000000.0, _Chiller.GetCurrentTemp());
            Assert.Equal(-1000000, _Chiller.GetError());
        }

        [Fact]
        public void APortThatIsNotOpenGivesNoReading()
        {
            // Activate is never called here, so the port is not open.
            Assert.Equal(-1000000.0, _Chiller.GetTargetTemp());
            Assert.Equal(-1000000, _Chiller.GetCoolingOnStatus());
        }
    }
}
