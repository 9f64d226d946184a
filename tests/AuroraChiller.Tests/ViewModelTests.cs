/*
 * Tests two WPF view models against an activated SmcChiller and its SmcChillerDevice. Each view
 * model reads the chiller, and the settings entry, through the Rig's Aurora object on a dispatcher
 * timer while it is marked visible. The constructor seeds a 23.5 discharge, a 20.0 target and a
 * ChillerSetting before activating. Because the view models update only when their timer fires,
 * each test pumps the dispatcher with RunDispatcherUntil until the expected value appears, then
 * asserts. Values that must come through a later poll are checked only after such a wait.
 */
using System;
using System.Windows.Threading;
using AuroraChiller.SMC;
using ChillerDevice;
using Xunit;

namespace AuroraChiller.Tests
{
    public class ViewModelTests : IDisposable
    {
        const string SETTING_ID = "CHILLER_SETTING";

        readonly SmcChiller _Chiller = new SmcChiller(Rig<SmcChillerDevice>.DEVICE_ID, 0);
        readonly Rig<SmcChillerDevice> _Rig;

        public ViewModelTests()
        {
            _Rig = new Rig<SmcChillerDevice>(port => new SmcChillerDevice(port), _Chiller, SmcChiller.Config.CreateDefault());
            _Rig.Device.Registers[SmcChillerDevice.REG_DISCHARGE_TEMP] = 235;
            _Rig.Device.Registers[SmcChillerDevice.REG_SET_TEMP] = 200;
            _Rig.Aurora.SettingEntry[SETTING_ID] = new ChillerSetting(1) { WATER_TIME_1 = 90, WATER_TIME_2 = 150, WATER_TIME_MAX = 180 };
            Assert.Equal(0, _Rig.Activate());
        }

        public void Dispose()
        {
            _Rig.Dispose();
        }

        /// <summary>
        /// Runs the dispatcher, and so the view model's timer, until done holds or five seconds pass.
        /// </summary>
        static void RunDispatcherUntil(Func<bool> done)
        {
            // PushFrame runs a nested message loop on this thread until frame.Continue turns
            // false, so the view model's own timers can fire here.
            var frame = new DispatcherFrame();
            var deadline = DateTime.Now.AddSeconds(5);
            var check = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            // The frame checks every 50 ms and stops on success or after the deadline; when the
            // deadline hits, the method returns and the assertions that follow fail instead of
            // hanging.
            check.Tick += (s, e) => frame.Continue = !done() && DateTime.Now < deadline;
            check.Start();
            Dispatcher.PushFrame(frame);
            check.Stop();
        }

        [Fact]
        public void ChillerDevicePanelPollsWhileVisibleAndDrivesTheChiller()
        {
            // 0x0201 sets bits 0 and 9; the test expects run and temperature-ready from it, and no
            // alarm.
            _Rig.Device.Registers[SmcChillerDevice.REG_STATUS] = 0x0201;
            // 0x0010 is bit 4 of the first alarm word and 0x8000 is bit 15 of the second, matched
            // by AlarmFlagOne4 and AlarmFlagTwo15.
            _Rig.Device.Registers[SmcChillerDevice.REG_ALARM1] = 0x0010;
            _Rig.Device.Registers[SmcChillerDevice.REG_ALARM1 + 1] = 0x8000;
            var vm = new UCSMCChillerDeviceViewModel(_Rig.Aurora, Rig<SmcChillerDevice>.DEVICE_ID);

            vm.CMD_VisibleChanged.Execute(true);
            RunDispatcherUntil(() => vm.CurrentTemp == 23.5);

            Assert.Equal(23.5, vm.CurrentTemp);
            Assert.Equal(20.0, vm.SettingTemp);
            Assert.Equal(eTemperatureStatus.OK, vm.TemperatureStatus);
            Assert.True(vm.IsChillerStatusRun && vm.IsChillerStatusTempReady);
            Assert.False(vm.IsChillerStatusHeavyAlarm || vm.IsChillerStatusLightAlarm);
            Assert.True(vm.AlarmFlagOne4 && vm.AlarmFlagTwo15);
            Assert.False(vm.AlarmFlagOne0 || vm.AlarmFlagTwo0);

            vm.ChillerSetTemp = 18.5;
            vm.CMD_ChillerChangeTemp.Execute(null);
            vm.CMD_ChillerOn.Execute(null);
            // The commands write straight through, so the registers change at once, while
            // SettingTemp only follows on a later poll.
            Assert.Equal(185, _Rig.Device.Registers[SmcChillerDevice.REG_SET_TEMP]);
            Assert.Equal(1, _Rig.Device.Registers[SmcChillerDevice.REG_RUN]);
            RunDispatcherUntil(() => vm.SettingTemp == 18.5);
            Assert.Equal(18.5, vm.SettingTemp);
            vm.CMD_VisibleChanged.Execute(false);
        }

        [Fact]
        public void LaserManagementPanelTakesTheSettingLimitsAndTheCoolantDaysLeftWhileVisible()
        {
            var vm = new UCLaserManagementMonitoringViewModel(_Rig.Aurora, Rig<SmcChillerDevice>.DEVICE_ID, SETTING_ID);
            var setting = (ChillerSetting)_Rig.Aurora.SettingEntry[SETTING_ID];
            // These limits change after the view model is built, so the expected 300 and 365 can
            // only arrive by its polling.
            setting.WATER_TIME_MAX = 365;
            setting.WATER_TIME_2 = 300;
            // With the coolant changed 65 days ago and a 365-day maximum, 365 - 65 = 300 days are
            // left, which is the CurrentValue checked below.
            setting.GetChillerCurrentValue(0).CHILLER_LAST_COOLANT_CHANGED = DateTime.Now.AddDays(-65);

            vm.CMD_VisibleChanged.Execute(true);
            var item = vm.LaserManagementList[0];
            RunDispatcherUntil(() => item.CurrentValue != 0 && item.MaxValue == 365);

            Assert.Equal(300.0, item.CurrentValue);
            Assert.Equal(new[] { 90.0, 300.0, 365.0 }, new[] { item.Warning1, item.Warning2, item.MaxValue });
            vm.CMD_VisibleChanged.Execute(false);
        }
    }
}
