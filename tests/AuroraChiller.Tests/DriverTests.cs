using AuroraChiller;
using AuroraChiller.SMC;
using Xunit;

namespace AuroraChiller.Tests
{
    public class DongShinChillerMockTests
    {
        [Fact]
        public void KeepsWhatItsSettersStoreAndAlternatesTheCoolingStatus()
        {
            // The mock needs no port, and Activate with the default config gives 0.
            var chiller = new DongShinChillerMock("mock");
            Assert.Equal(0, chiller.Activate(DongShinChillerBase.Config.CreateDefault()));

            Assert.True(chiller.SetTargetTemp(18.5));
            Assert.True(chiller.SetLowTemp1(10.0));
            Assert.True(chiller.SetLowTemp2(12.0));
            Assert.True(chiller.SetHighTemp1(25.0));
            Assert.True(chiller.SetHighTemp2(27.0));

            Assert.Equal(18.5, chiller.GetTargetTemp());
            Assert.Equal(10.0, chiller.GetLowTemp1());
            Assert.Equal(12.0, chiller.GetLowTemp2());
            Assert.Equal(25.0, chiller.GetHighTemp1());
            Assert.Equal(27.0, chiller.GetHighTemp2());
            // Successive reads must alternate between two values that sum to 1, such as 0, 1, 0.
            int first = chiller.GetCoolingOnStatus();
            Assert.Equal(1 - first, chiller.GetCoolingOnStatus());
            Assert.Equal(first, chiller.GetCoolingOnStatus());
        }
    }

    public class ChillerSettingTests
    {
        [Fact]
        public void HoldsOneChillerValuesPerDeviceByZeroBasedNumber()
        {
            // ChillerSetting(2) gives two separate value objects. GetChillerCurrentValue(n) hands
            // back the same object as CurrentValues[n].
            var setting = new ChillerSetting(2);

            Assert.Equal(2, setting.CurrentValues.Length);
            Assert.Same(setting.CurrentValues[0], setting.GetChillerCurrentValue(0));
            Assert.Same(setting.CurrentValues[1], setting.GetChillerCurrentValue(1));
            Assert.NotSame(setting.GetChillerCurrentValue(0), setting.GetChillerCurrentValue(1));
        }
    }
}
