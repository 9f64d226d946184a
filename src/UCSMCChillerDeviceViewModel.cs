/*
 * Polls one SMC chiller once per second while its view is visible, exposes the readings as
 * bindable properties, and sends temperature and run commands back to it. The constructor looks
 * the device up by id and builds a DispatcherTimer that it leaves stopped; CMD_VisibleChanged
 * starts the timer on true and stops it on false. Each tick refreshes the device's monitoring
 * items, copies the temperatures and temperature status, and splits the status word and four alarm
 * words into one boolean per bit. The setpoint command sends ChillerSetTemp, and the on and off
 * commands call SetRunStart with true or false.
 */
using Aurora;
using Aurora.Api;
using Aurora.Api.Manager;
using Aurora.View;
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace AuroraChiller
{
    public class UCSMCChillerDeviceViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Within this class, every backing field here except _ChillerSetTemp is overwritten on
        /// each monitoring tick.
        /// </summary>
        private eTemperatureStatus _TemperatureStatus; //온도 상태
        private double _CurrentTemp; //현재 온도
        private double _SettingTemp; //설정 온도
        private int _Status; //칠러 상태

        /// <summary>
        /// The setpoint the user enters; monitoring never writes it, so it can differ from
        /// SettingTemp, which each tick copies from the device's TargetTemp.
        /// </summary>
        private double _ChillerSetTemp; //칠러 온도 설정값
        private bool _IsChillerStatusRun; //상태 - RUN
        private bool _IsChillerStatusHeavyAlarm; //상태 - HEAVY ALARM
        private bool _IsChillerStatusLightAlarm; //상태 - LIGHT ALARM
        private bool _IsChillerStatusTempReady; //상태 - TEMP READY
        /// <summary>
        /// One field per mapped alarm bit, named by alarm word (One to Four) and bit position; the
        /// bit-to-field mapping is set in OnMonitoring.
        /// </summary>
        private bool _AlarmFlagOne0;
        private bool _AlarmFlagOne1;
        private bool _AlarmFlagOne2;
        private bool _AlarmFlagOne3;
        private bool _AlarmFlagOne4;
        private bool _AlarmFlagOne5;
        private bool _AlarmFlagOne6;
        private bool _AlarmFlagOne7;
        private bool _AlarmFlagOne8;
        private bool _AlarmFlagOne9;
        private bool _AlarmFlagOne10;
        private bool _AlarmFlagOne11;
        private bool _AlarmFlagOne12;
        private bool _AlarmFlagOne14;
        private bool _AlarmFlagOne15;
        private bool _AlarmFlagTwo0;
        private bool _AlarmFlagTwo1;
        private bool _AlarmFlagTwo2;
        private bool _AlarmFlagTwo3;
        private bool _AlarmFlagTwo4;
        private bool _AlarmFlagTwo5;
        private bool _AlarmFlagTwo6;
        private bool _AlarmFlagTwo7;
        private bool _AlarmFlagTwo8;
        private bool _AlarmFlagTwo9;
        private bool _AlarmFlagTwo10;
        private bool _AlarmFlagTwo11;
        private bool _AlarmFlagTwo12;
        private bool _AlarmFlagTwo13;
        private bool _AlarmFlagTwo14;
        private bool _AlarmFlagTwo15;
        private bool _AlarmFlagThree4;
        private bool _AlarmFlagThree5;
        private bool _AlarmFlagThree7;
        private bool _AlarmFlagThree8;
        private bool _AlarmFlagThree9;
        private bool _AlarmFlagThree10;
        private bool _AlarmFlagThree12;
        private bool _AlarmFlagThree14;
        private bool _AlarmFlagFour0;
        private bool _AlarmFlagFour1;
        private bool _AlarmFlagFour2;

        /// <summary>
        /// Holds an eTemperatureStatus, the enum that ChillerConverter_TemperatureStatusColor maps
        /// to green, yellow, red or white.
        /// </summary>
        public eTemperatureStatus TemperatureStatus
        {
            get => _TemperatureStatus;
            set
            {
                SetProperty(ref _TemperatureStatus, value, nameof(TemperatureStatus));
            }
        }
        public double CurrentTemp
        {
            get => _CurrentTemp;
            set => SetProperty(ref _CurrentTemp, value, nameof(CurrentTemp));
        }
        public double SettingTemp
        {
            get => _SettingTemp;
            set => SetProperty(ref _SettingTemp, value, nameof(SettingTemp));
        }
        /// <summary>
        /// Raw status word from the device; the four IsChillerStatus flags are decoded from it on
        /// the same tick.
        /// </summary>
        public int Status
        {
            get => _Status;
            set => SetProperty(ref _Status, value, nameof(Status));
        }


        public double ChillerSetTemp
        {
            get => _ChillerSetTemp;
            set => SetProperty(ref _ChillerSetTemp, value, nameof(ChillerSetTemp));
        }


        /// <summary>
        /// Decoded from bit 0 of Status; the other three flags come from bits 1, 2 and 9.
        /// </summary>
        public bool IsChillerStatusRun
        {
            get => _IsChillerStatusRun;
            set => SetProperty(ref _IsChillerStatusRun, value, nameof(IsChillerStatusRun));
        }
        public bool IsChillerStatusHeavyAlarm
        {
            get => _IsChillerStatusHeavyAlarm;
            set => SetProperty(ref _IsChillerStatusHeavyAlarm, value, nameof(IsChillerStatusHeavyAlarm));
        }
        public bool IsChillerStatusLightAlarm
        {
            get => _IsChillerStatusLightAlarm;
            set => SetProperty(ref _IsChillerStatusLightAlarm, value, nameof(IsChillerStatusLightAlarm));
        }
        public bool IsChillerStatusTempReady
        {
            get => _IsChillerStatusTempReady;
            set => SetProperty(ref _IsChillerStatusTempReady, value, nameof(IsChillerStatusTempReady));
        }

        /// <summary>
        /// Each AlarmFlagOneN is true when bit N of the first alarm word is set; there is no
        /// property for bit 13 of that word.
        /// </summary>
        public bool AlarmFlagOne0
        {
            get => _AlarmFlagOne0;
            set => SetProperty(ref _AlarmFlagOne0, value, nameof(AlarmFlagOne0));
        }
        public bool AlarmFlagOne1
        {
            get => _AlarmFlagOne1;
            set => SetProperty(ref _AlarmFlagOne1, value, nameof(AlarmFlagOne1));
        }
        public bool AlarmFlagOne2
        {
            get => _AlarmFlagOne2;
            set => SetProperty(ref _AlarmFlagOne2, value, nameof(AlarmFlagOne2));
        }
        public bool AlarmFlagOne3
        {
            get => _AlarmFlagOne3;
            set => SetProperty(ref _AlarmFlagOne3, value, nameof(AlarmFlagOne3));
        }
        public bool AlarmFlagOne4
        {
            get => _AlarmFlagOne4;
            set => SetProperty(ref _AlarmFlagOne4, value, nameof(AlarmFlagOne4));
        }
        public bool AlarmFlagOne5
        {
            get => _AlarmFlagOne5;
            set => SetProperty(ref _AlarmFlagOne5, value, nameof(AlarmFlagOne5));
        }
        public bool AlarmFlagOne6
        {
            get => _AlarmFlagOne6;
            set => SetProperty(ref _AlarmFlagOne6, value, nameof(AlarmFlagOne6));
        }
        public bool AlarmFlagOne7
        {
            get => _AlarmFlagOne7;
            set => SetProperty(ref _AlarmFlagOne7, value, nameof(AlarmFlagOne7));
        }
        public bool AlarmFlagOne8
        {
            get => _AlarmFlagOne8;
            set => SetProperty(ref _AlarmFlagOne8, value, nameof(AlarmFlagOne8));
        }
        public bool AlarmFlagOne9
        {
            get => _AlarmFlagOne9;
            set => SetProperty(ref _AlarmFlagOne9, value, nameof(AlarmFlagOne9));
        }
        public bool AlarmFlagOne10
        {
            get => _AlarmFlagOne10;
            set => SetProperty(ref _AlarmFlagOne10, value, nameof(AlarmFlagOne10));
        }
        public bool AlarmFlagOne11
        {
            get => _AlarmFlagOne11;
            set => SetProperty(ref _AlarmFlagOne11, value, nameof(AlarmFlagOne11));
        }
        public bool AlarmFlagOne12
        {
            get => _AlarmFlagOne12;
            set => SetProperty(ref _AlarmFlagOne12, value, nameof(AlarmFlagOne12));
        }
        public bool AlarmFlagOne14
        {
            get => _AlarmFlagOne14;
            set => SetProperty(ref _AlarmFlagOne14, value, nameof(AlarmFlagOne14));
        }
        public bool AlarmFlagOne15
        {
            get => _AlarmFlagOne15;
            set => SetProperty(ref _AlarmFlagOne15, value, nameof(AlarmFlagOne15));
        }
        /// <summary>
        /// AlarmFlagTwoN mirrors bit N of the second alarm word, covering all sixteen bits from 0
        /// to 15.
        /// </summary>
        public bool AlarmFlagTwo0
        {
            get => _AlarmFlagTwo0;
            set => SetProperty(ref _AlarmFlagTwo0, value, nameof(AlarmFlagTwo0));
        }
        public bool AlarmFlagTwo1
        {
            get => _AlarmFlagTwo1;
            set => SetProperty(ref _AlarmFlagTwo1, value, nameof(AlarmFlagTwo1));
        }
        public bool AlarmFlagTwo2
        {
            get => _AlarmFlagTwo2;
            set => SetProperty(ref _AlarmFlagTwo2, value, nameof(AlarmFlagTwo2));
        }
        public bool AlarmFlagTwo3
        {
            get => _AlarmFlagTwo3;
            set => SetProperty(ref _AlarmFlagTwo3, value, nameof(AlarmFlagTwo3));
        }
        public bool AlarmFlagTwo4
        {
            get => _AlarmFlagTwo4;
            set => SetProperty(ref _AlarmFlagTwo4, value, nameof(AlarmFlagTwo4));
        }
        public bool AlarmFlagTwo5
        {
            get => _AlarmFlagTwo5;
            set => SetProperty(ref _AlarmFlagTwo5, value, nameof(AlarmFlagTwo5));
        }
        public bool AlarmFlagTwo6
        {
            get => _AlarmFlagTwo6;
            set => SetProperty(ref _AlarmFlagTwo6, value, nameof(AlarmFlagTwo6));
        }
        public bool AlarmFlagTwo7
        {
            get => _AlarmFlagTwo7;
            set => SetProperty(ref _AlarmFlagTwo7, value, nameof(AlarmFlagTwo7));
        }
        public bool AlarmFlagTwo8
        {
            get => _AlarmFlagTwo8;
            set => SetProperty(ref _AlarmFlagTwo8, value, nameof(AlarmFlagTwo8));
        }
        public bool AlarmFlagTwo9
        {
            get => _AlarmFlagTwo9;
            set => SetProperty(ref _AlarmFlagTwo9, value, nameof(AlarmFlagTwo9));
        }
        public bool AlarmFlagTwo10
        {
            get => _AlarmFlagTwo10;
            set => SetProperty(ref _AlarmFlagTwo10, value, nameof(AlarmFlagTwo10));
        }
        public bool AlarmFlagTwo11
        {
            get => _AlarmFlagTwo11;
            set => SetProperty(ref _AlarmFlagTwo11, value, nameof(AlarmFlagTwo11));
        }
        public bool AlarmFlagTwo12
        {
            get => _AlarmFlagTwo12;
            set => SetProperty(ref _AlarmFlagTwo12, value, nameof(AlarmFlagTwo12));
        }
        public bool AlarmFlagTwo13
        {
            get => _AlarmFlagTwo13;
            set => SetProperty(ref _AlarmFlagTwo13, value, nameof(AlarmFlagTwo13));
        }
        public bool AlarmFlagTwo14
        {
            get => _AlarmFlagTwo14;
            set => SetProperty(ref _AlarmFlagTwo14, value, nameof(AlarmFlagTwo14));
        }
        public bool AlarmFlagTwo15
        {
            get => _AlarmFlagTwo15;
            set => SetProperty(ref _AlarmFlagTwo15, value, nameof(AlarmFlagTwo15));
        }
        /// <summary>
        /// The third alarm word is read only at bits 4, 5, 7, 8, 9, 10, 12 and 14; its other bits
        /// never reach these properties.
        /// </summary>
        public bool AlarmFlagThree4
        {
            get => _AlarmFlagThree4;
            set => SetProperty(ref _AlarmFlagThree4, value, nameof(AlarmFlagThree4));
        }
        public bool AlarmFlagThree5
        {
            get => _AlarmFlagThree5;
            set => SetProperty(ref _AlarmFlagThree5, value, nameof(AlarmFlagThree5));
        }
        public bool AlarmFlagThree7
        {
            get => _AlarmFlagThree7;
            set => SetProperty(ref _AlarmFlagThree7, value, nameof(AlarmFlagThree7));
        }
        public bool AlarmFlagThree8
        {
            get => _AlarmFlagThree8;
            set => SetProperty(ref _AlarmFlagThree8, value, nameof(AlarmFlagThree8));
        }
        public bool AlarmFlagThree9
        {
            get => _AlarmFlagThree9;
            set => SetProperty(ref _AlarmFlagThree9, value, nameof(AlarmFlagThree9));
        }
        public bool AlarmFlagThree10
        {
            get => _AlarmFlagThree10;
            set => SetProperty(ref _AlarmFlagThree10, value, nameof(AlarmFlagThree10));
        }
        public bool AlarmFlagThree12
        {
            get => _AlarmFlagThree12;
            set => SetProperty(ref _AlarmFlagThree12, value, nameof(AlarmFlagThree12));
        }
        public bool AlarmFlagThree14
        {
            get => _AlarmFlagThree14;
            set => SetProperty(ref _AlarmFlagThree14, value, nameof(AlarmFlagThree14));
        }
        /// <summary>
        /// From the fourth alarm word only bits 0, 1 and 2 are read.
        /// </summary>
        public bool AlarmFlagFour0
        {
            get => _AlarmFlagFour0;
            set => SetProperty(ref _AlarmFlagFour0, value, nameof(AlarmFlagFour0));
        }
        public bool AlarmFlagFour1
        {
            get => _AlarmFlagFour1;
            set => SetProperty(ref _AlarmFlagFour1, value, nameof(AlarmFlagFour1));
        }
        public bool AlarmFlagFour2
        {
            get => _AlarmFlagFour2;
            set => SetProperty(ref _AlarmFlagFour2, value, nameof(AlarmFlagFour2));
        }




        /// <summary>
        /// Used in the constructor to find the chiller and its config by device id.
        /// </summary>
        private readonly IDeviceManager _deviceManager = null;
        /// <summary>
        /// The chiller that every poll and command goes through; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly SmcChiller _SCMChiller;
        private readonly SmcChiller.Config _Config;

        public ICommand CMD_ChannelChanged { get; }
        /// <summary>
        /// These three commands ignore their parameter and act on the chiller directly.
        /// </summary>
        public ICommand CMD_ChillerChangeTemp { get; }
        public ICommand CMD_ChillerOn { get; }
        public ICommand CMD_ChillerOff { get; }

        /// <summary>
        /// The getter exposes the timer instance itself, so code outside this class can also start
        /// or stop polling.
        /// </summary>
        public DispatcherTimer MonitorTimer { get; } = null;
        /// <summary>
        /// Expects a boxed bool, because VisibleChanged casts its argument directly.
        /// </summary>
        public ICommand CMD_VisibleChanged { get; }
        /// <summary>
        /// deviceId must name a device that is an SmcChiller, because the result of the as-cast is
        /// dereferenced on the next line without a check.
        /// </summary>
        public UCSMCChillerDeviceViewModel(IAuroraEnvironment aurora, string deviceId)
        {
            _deviceManager = aurora.DeviceManager;

            _SCMChiller = _deviceManager[deviceId] as SmcChiller;
            // The config lookup uses the chiller's own DeviceId rather than the id passed in.
            _Config = _deviceManager.GetDeviceConfig(_SCMChiller.DeviceId) as SmcChiller.Config;

            CMD_VisibleChanged = new DelegateCommand(VisibleChanged);
            CMD_ChillerChangeTemp = new DelegateCommand(ChillerChangeTemp);
            CMD_ChillerOn = new DelegateCommand(ChillerOn);
            CMD_ChillerOff = new DelegateCommand(ChillerOff);


            // A DispatcherTimer is tied to the dispatcher of the thread that creates it, so
            // building this view model on the UI thread makes each Tick, and every property change
            // it raises, run on that thread.
            MonitorTimer = new DispatcherTimer();
            MonitorTimer.Tick += OnMonitoring;
            // The timer stays stopped here; polling begins only when CMD_VisibleChanged receives
            // true.
            MonitorTimer.Interval = TimeSpan.FromMilliseconds(1000);

            // Starts with the run indicator cleared until the first tick reports a status.
            IsChillerStatusRun = false;
        }

        /// <summary>
        /// Tick handler that refreshes the device and copies its readings into the bound
        /// properties. It runs synchronously on the dispatcher thread, so that thread waits for the
        /// device calls to finish on every tick.
        /// </summary>
        private void OnMonitoring(object sender, EventArgs e)
        {
            // The update call comes before the read, so this tick copies the items as they stand
            // after its own update.
            _SCMChiller.UpdateMonitoringItems();
            // The as-cast expects SmcChillerMonitoringItems; its members are read below without a
            // null check.
            var items = _SCMChiller.GetMonitoringItems() as SmcChillerMonitoringItems;

            CurrentTemp = items.CurrentTemp;
            SettingTemp = items.TargetTemp;

            TemperatureStatus = items.TempStatus;

            // Status is assigned before the flags, which read the property back, so they decode
            // this tick's word. Example: Status 515 = 512 + 2 + 1 gives Run true, HeavyAlarm true,
            // LightAlarm false and TempReady true.
            Status = items.Status;

            IsChillerStatusRun = (Status & 1) > 0 ? true : false;
            IsChillerStatusHeavyAlarm = (Status & 2) > 0 ? true : false;
            IsChillerStatusLightAlarm = (Status & 4) > 0 ? true : false;
            IsChillerStatusTempReady = (Status & 512) > 0 ? true : false;

            // Each line masks one power of two, so mask 2^N tests bit N. Example: AlamSt1 = 5 (4 +
            // 1) sets AlarmFlagOne0 and AlarmFlagOne2 and clears every other flag from that word.
            AlarmFlagOne0 = (items.AlamSt1 & 1) > 0 ? true : false;
            AlarmFlagOne1 = (items.AlamSt1 & 2) > 0 ? true : false;
            AlarmFlagOne2 = (items.AlamSt1 & 4) > 0 ? true : false;
            AlarmFlagOne3 = (items.AlamSt1 & 8) > 0 ? true : false;
            AlarmFlagOne4 = (items.AlamSt1 & 16) > 0 ? true : false;
            AlarmFlagOne5 = (items.AlamSt1 & 32) > 0 ? true : false;
            AlarmFlagOne6 = (items.AlamSt1 & 64) > 0 ? true : false;
            AlarmFlagOne7 = (items.AlamSt1 & 128) > 0 ? true : false;
            AlarmFlagOne8 = (items.AlamSt1 & 256) > 0 ? true : false;
            AlarmFlagOne9 = (items.AlamSt1 & 512) > 0 ? true : false;
            AlarmFlagOne10 = (items.AlamSt1 & 1024) > 0 ? true : false;
            AlarmFlagOne11 = (items.AlamSt1 & 2048) > 0 ? true : false;
            AlarmFlagOne12 = (items.AlamSt1 & 4096) > 0 ? true : false;
            AlarmFlagOne14 = (items.AlamSt1 & 16384) > 0 ? true : false;
            AlarmFlagOne15 = (items.AlamSt1 & 32768) > 0 ? true : false;

            AlarmFlagTwo0 = (items.AlamSt2 & 1) > 0 ? true : false;
            AlarmFlagTwo1 = (items.AlamSt2 & 2) > 0 ? true : false;
            AlarmFlagTwo2 = (items.AlamSt2 & 4) > 0 ? true : false;
            AlarmFlagTwo3 = (items.AlamSt2 & 8) > 0 ? true : false;
            AlarmFlagTwo4 = (items.AlamSt2 & 16) > 0 ? true : false;
            AlarmFlagTwo5 = (items.AlamSt2 & 32) > 0 ? true : false;
            AlarmFlagTwo6 = (items.AlamSt2 & 64) > 0 ? true : false;
            AlarmFlagTwo7 = (items.AlamSt2 & 128) > 0 ? true : false;
            AlarmFlagTwo8 = (items.AlamSt2 & 256) > 0 ? true : false;
            AlarmFlagTwo9 = (items.AlamSt2 & 512) > 0 ? true : false;
            AlarmFlagTwo10 = (items.AlamSt2 & 1024) > 0 ? true : false;
            AlarmFlagTwo11 = (items.AlamSt2 & 2048) > 0 ? true : false;
            AlarmFlagTwo12 = (items.AlamSt2 & 4096) > 0 ? true : false;
            AlarmFlagTwo13 = (items.AlamSt2 & 8192) > 0 ? true : false;
            AlarmFlagTwo14 = (items.AlamSt2 & 16384) > 0 ? true : false;
            AlarmFlagTwo15 = (items.AlamSt2 & 32768) > 0 ? true : false;


            // Same per-bit test on the third word. Example: AlamSt3 = 48 (32 + 16) sets only
            // AlarmFlagThree4 and AlarmFlagThree5.
            AlarmFlagThree4 = (items.AlamSt3 & 16) > 0 ? true : false;
            AlarmFlagThree5 = (items.AlamSt3 & 32) > 0 ? true : false;
            AlarmFlagThree7 = (items.AlamSt3 & 128) > 0 ? true : false;
            AlarmFlagThree8 = (items.AlamSt3 & 256) > 0 ? true : false;
            AlarmFlagThree9 = (items.AlamSt3 & 512) > 0 ? true : false;
            AlarmFlagThree10 = (items.AlamSt3 & 1024) > 0 ? true : false;
            AlarmFlagThree12 = (items.AlamSt3 & 4096) > 0 ? true : false;
            AlarmFlagThree14 = (items.AlamSt3 & 16384) > 0 ? true : false;


            // Example: AlamSt4 = 6 (4 + 2) sets AlarmFlagFour1 and AlarmFlagFour2 and clears
            // AlarmFlagFour0.
            AlarmFlagFour0 = (items.AlamSt4 & 1) > 0 ? true : false;
            AlarmFlagFour1 = (items.AlamSt4 & 2) > 0 ? true : false;
            AlarmFlagFour2 = (items.AlamSt4 & 4) > 0 ? true : false;
        }
        /// <summary>
        /// Starts the timer when the view becomes visible and stops it when the view is hidden, so
        /// this view model polls nothing while hidden. The cast throws an InvalidCastException for
        /// null or for any argument that is not a bool.
        /// </summary>
        private void VisibleChanged(object obj)
        {
            var visible = (bool)obj;

            if (visible)
            {
                MonitorTimer.Start();
            }
            else
            {
                MonitorTimer.Stop();
            }
        }


        private void ChillerChangeTemp(object obj)
        {
            // Sends the user's setpoint from ChillerSetTemp, not the last reported SettingTemp;
            // the command parameter is not used.
            _SCMChiller.SetTargetTemp(this.ChillerSetTemp);
        }

        private void ChillerOn(object obj)
        {
            // Passing true asks the chiller to start running; ChillerOff passes false to the same
            // call.
            _SCMChiller.SetRunStart(true);
        }

        private void ChillerOff(object obj)
        {
            _SCMChiller.SetRunStart(false);
        }



    }
}
