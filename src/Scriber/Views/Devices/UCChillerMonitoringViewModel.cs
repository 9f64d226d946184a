/*
 * Turns one SMC chiller's state into bindable properties for a WPF monitoring panel, and computes
 * countdown bars for the coolant and main-body replacement dates. The constructor looks up the
 * device and creates a one-second DispatcherTimer that is not started yet. It also wires three
 * commands and subscribes to language and device-activation events. The view starts and stops
 * polling through CMD_VisibleChanged, and reports its bar widths through the two width commands.
 * Each tick first recomputes both countdowns from the chiller settings. If the device is
 * activated, it then reads temperatures and splits four alarm words into 64 boolean properties.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Aurora;
using Aurora.Api;
using Aurora.View;
using AuroraChiller;
using AuroraChiller.SMC;

namespace Scriber.Views.Devices
{
    /// <summary>
    /// Every public property raises change notification through SetProperty, so the view binds to
    /// plain properties. All updates come from the timer tick, the width commands or
    /// dispatcher-marshalled event handlers, so they run on the UI thread.
    /// </summary>
    public class UCChillerMonitoringViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Set from the device's IsConnected() on each tick and on activation changes. It is forced
        /// to false when the device is deactivated.
        /// </summary>
        private bool _IsRunningChiller = false;
        public bool IsRunningChiller { get => _IsRunningChiller; set => SetProperty(ref _IsRunningChiller, value); }

        private double _TargetTemperature = 0;
        public double TargetTemperature { get => _TargetTemperature; set => SetProperty(ref _TargetTemperature, value); }

        private double _CurrentTemperature = 0;
        public double CurrentTemperature { get => _CurrentTemperature; set => SetProperty(ref _CurrentTemperature, value); }

        /// <summary>
        /// Starts at Stop and keeps its last value when the device is deactivated, because the tick
        /// returns before reading temperatures.
        /// </summary>
        private eTemperatureStatus _TemperatureStatus = eTemperatureStatus.Stop;
        public eTemperatureStatus TemperatureStatus { get => _TemperatureStatus; set => SetProperty(ref _TemperatureStatus, value); }

        /// <summary>
        /// Days left before the coolant limit: WATER_TIME_MAX minus the whole days elapsed since
        /// the last change. It goes negative once the limit is passed, for example -35 when the
        /// limit is 365 and 400 days have elapsed.
        /// </summary>
        private int _LastCoolantRemainTime = 0;
        public int LastCoolantRemainTime { get => _LastCoolantRemainTime; set => SetProperty(ref _LastCoolantRemainTime, value); }

        private int _MainBodyRemainTime = 0;
        public int MainBodyRemainTime { get => _MainBodyRemainTime; set => SetProperty(ref _MainBodyRemainTime, value); }

        /// <summary>
        /// Rendered width of the coolant grid, pushed in by the view through
        /// CMD_GridLastCoolantActualWidthChanged. It stays 0, so the computed bar is 0 wide, until
        /// the first width command arrives.
        /// </summary>
        private int _LastCoolantActualWidth = 0;
        public int LastCoolantActualWidth { get => _LastCoolantActualWidth; set => SetProperty(ref _LastCoolantActualWidth, value); }

        /// <summary>
        /// Bar width scaled from LastCoolantActualWidth by the fraction of time remaining; see
        /// SetRemainDayWidth.
        /// </summary>
        private int _LastCoolantRecWidth = 0;
        public int LastCoolantRecWidth { get => _LastCoolantRecWidth; set => SetProperty(ref _LastCoolantRecWidth, value); }

        /// <summary>
        /// These four brushes are created once, and SetRemainDayColor hands back the same instances
        /// on every tick.
        /// </summary>
        private SolidColorBrush _LightGreen = new SolidColorBrush(Colors.LightGreen);
        private SolidColorBrush _Yellow = new SolidColorBrush(Colors.Yellow);
        private SolidColorBrush _Orange = new SolidColorBrush(Colors.Orange);
        private SolidColorBrush _Red = new SolidColorBrush(Colors.Red);

        /// <summary>
        /// Null until the first tick has run SetFilterRemainDate.
        /// </summary>
        private SolidColorBrush _LastCoolantColor = null;
        public SolidColorBrush LastCoolantColor { get => _LastCoolantColor; set => SetProperty(ref _LastCoolantColor, value); }

        private int _MainBodyActualWidth = 0;
        public int MainBodyActualWidth { get => _MainBodyActualWidth; set => SetProperty(ref _MainBodyActualWidth, value); }

        private int _MainBodyRecWidth = 0;
        public int MainBodyRecWidth { get => _MainBodyRecWidth; set => SetProperty(ref _MainBodyRecWidth, value); }

        private SolidColorBrush _MainBodyColor = null;
        public SolidColorBrush MainBodyColor { get => _MainBodyColor; set => SetProperty(ref _MainBodyColor, value); }

        /// <summary>
        /// Expects a boxed bool: true starts polling and false stops it.
        /// </summary>
        public ICommand CMD_VisibleChanged { get; }
        public ICommand CMD_GridLastCoolantActualWidthChanged { get; }
        public ICommand CMD_GridMainBodyActualWidthChanged { get; }

        /// <summary>
        /// Created stopped in the constructor, and it runs only between a true and a false
        /// visibility command.
        /// </summary>
        private DispatcherTimer MonitorTimer = null;
        private SmcChiller _SmcChiller = null;
        private IAuroraEnvironment _Aurora;
        /// <summary>
        /// Re-read from SettingEntry on every tick, so edits to the chiller setting show up within
        /// a second.
        /// </summary>
        private ChillerSetting _LaserManageSetting = null;
        private string _DeviceId = null;
        private string _SettingId = null;

        /// <summary>
        /// Reads straight from the device, so it needs the constructor lookup to have produced an
        /// SmcChiller.
        /// </summary>
        public int DeviceNo
        {
            get { return _SmcChiller.DeviceNo; }
        }

        /// <summary>
        /// Resolves the device by id from the device manager. The cast uses as, so an entry of
        /// another type leaves _SmcChiller null.
        /// </summary>
        public UCChillerMonitoringViewModel(IAuroraEnvironment aurora, string deviceId, string settingId)
        {
            _Aurora = aurora;
            _DeviceId = deviceId;
            _SmcChiller = ((IDeviceEntry)aurora.DeviceManager)[_DeviceId] as SmcChiller;
            _SettingId = settingId;

            // Interval is one second. The timer is deliberately not started here; VisibleChanged
            // controls it.
            MonitorTimer = new DispatcherTimer();
            MonitorTimer.Tick += OnMonitoring;
            MonitorTimer.Interval = TimeSpan.FromMilliseconds(1000);

            CMD_VisibleChanged = new DelegateCommand(VisibleChanged);
            CMD_GridLastCoolantActualWidthChanged = new DelegateCommand(GridLastCoolantActualWidthChanged);
            CMD_GridMainBodyActualWidthChanged = new DelegateCommand(GridMainBodyActualWidthChanged);

            // Keeps the part of the event parameter before the first '-', lowercased ("en-US"
            // becomes "en"). ObserveOnDispatcher moves the handler onto the UI thread.
            _Aurora.EventObservable.AsObservable("AURORA_SYS_LANGUAGE_CHANGED")
                .Select(msg => msg.Param.ToString().Split('-')[0].ToLower())
                .ObserveOnDispatcher()
                .Subscribe(lan => { UpdateLanguage(lan); });

            // Activation and deactivation events for all devices are merged, then filtered to this
            // instance's device id. They are handled on the dispatcher so property updates stay on
            // the UI thread.
            System.Reactive.Linq.Observable.Merge(
                _Aurora.EventObservable.AsObservable("AURORA_SYS_DEVICE_ACTIVATED"),
                _Aurora.EventObservable.AsObservable("AURORA_SYS_DEVICE_DEACTIVATED"))
                .Select(msg => msg.Param as string)
                .Where(x => x == deviceId)
                .ObserveOnDispatcher()
                .Subscribe(x => OnDeviceActiveChanged());
        }

        /// <summary>
        /// The cast throws if the command parameter is not a boxed bool.
        /// </summary>
        void VisibleChanged(object obj)
        {
            bool Data = (bool)obj;
            if (Data)
            {
                MonitorTimer.Start();
            }
            else
            {
                MonitorTimer.Stop();
            }
        }

        /// <summary>
        /// Assigns the negated value and then negates it back, so IsRunningChiller ends unchanged
        /// but passes through the opposite value. Bindings on it therefore see changes and
        /// re-evaluate after a language switch.
        /// </summary>
        private void UpdateLanguage(string lan)
        {
            IsRunningChiller = !IsRunningChiller;
            IsRunningChiller = !IsRunningChiller;
        }

        /// <summary>
        /// Expects a boxed double and truncates it; a width of 187.6 becomes 187. The new width is
        /// used from the next tick on.
        /// </summary>
        private void GridLastCoolantActualWidthChanged(object obj)
        {
            double Data = (double)obj;

            LastCoolantActualWidth = (int)Data;
        }

        private void GridMainBodyActualWidthChanged(object obj)
        {
            double Data = (double)obj;

            MainBodyActualWidth = (int)Data;
        }

        /// <summary>
        /// A deactivated device always shows as not running. An activated one shows its live
        /// connection state.
        /// </summary>
        private void OnDeviceActiveChanged()
        {
            if (_SmcChiller.IsActivated)
                IsRunningChiller = _SmcChiller.IsConnected();
            else
                IsRunningChiller = false;
        }

        /// <summary>
        /// Called once per second while the timer runs.
        /// </summary>
        private void OnMonitoring(object sender, EventArgs e)
        {
            // Countdowns are refreshed before the activation check, so they keep updating while
            // the device is deactivated.
            SetFilterRemainDate();

            // A deactivated device leaves temperature and alarm properties at their last values.
            if (!_SmcChiller.IsActivated) return;

            IsRunningChiller = _SmcChiller.IsConnected();

            // Cast with as, so the reads below need GetMonitoringItems to return an
            // SmcChillerMonitoringItems.
            SmcChillerMonitoringItems view = _SmcChiller.GetMonitoringItems() as SmcChillerMonitoringItems;

            TargetTemperature = view.TargetTemp;
            CurrentTemperature = view.CurrentTemp;
            TemperatureStatus = view.TempStatus;

            // Each alarm word is tested bit by bit from the lowest bit (1) up to bit value 32768,
            // so only its lowest sixteen bits are used. For example, AlamSt1 = 5 (1 + 4) makes
            // Alarm1St1 and Alarm1St3 true and the other fourteen false.
            Alarm1St1 = (view.AlamSt1 & 1) > 0;
            Alarm1St2 = (view.AlamSt1 & 2) > 0;
            Alarm1St3 = (view.AlamSt1 & 4) > 0;
            Alarm1St4 = (view.AlamSt1 & 8) > 0;
            Alarm1St5 = (view.AlamSt1 & 16) > 0;
            Alarm1St6 = (view.AlamSt1 & 32) > 0;
            Alarm1St7 = (view.AlamSt1 & 64) > 0;
            Alarm1St8 = (view.AlamSt1 & 128) > 0;
            Alarm1St9 = (view.AlamSt1 & 256) > 0;
            Alarm1St10 = (view.AlamSt1 & 512) > 0;
            Alarm1St11 = (view.AlamSt1 & 1024) > 0;
            Alarm1St12 = (view.AlamSt1 & 2048) > 0;
            Alarm1St13 = (view.AlamSt1 & 4096) > 0;
            Alarm1St14 = (view.AlamSt1 & 8192) > 0;
            Alarm1St15 = (view.AlamSt1 & 16384) > 0;
            Alarm1St16 = (view.AlamSt1 & 32768) > 0;

            // Same mapping for the second word: bit value 2^(n-1) drives Alarm2StN.
            Alarm2St1 = (view.AlamSt2 & 1) > 0;
            Alarm2St2 = (view.AlamSt2 & 2) > 0;
            Alarm2St3 = (view.AlamSt2 & 4) > 0;
            Alarm2St4 = (view.AlamSt2 & 8) > 0;
            Alarm2St5 = (view.AlamSt2 & 16) > 0;
            Alarm2St6 = (view.AlamSt2 & 32) > 0;
            Alarm2St7 = (view.AlamSt2 & 64) > 0;
            Alarm2St8 = (view.AlamSt2 & 128) > 0;
            Alarm2St9 = (view.AlamSt2 & 256) > 0;
            Alarm2St10 = (view.AlamSt2 & 512) > 0;
            Alarm2St11 = (view.AlamSt2 & 1024) > 0;
            Alarm2St12 = (view.AlamSt2 & 2048) > 0;
            Alarm2St13 = (view.AlamSt2 & 4096) > 0;
            Alarm2St14 = (view.AlamSt2 & 8192) > 0;
            Alarm2St15 = (view.AlamSt2 & 16384) > 0;
            Alarm2St16 = (view.AlamSt2 & 32768) > 0;

            // Same mapping for the third word into Alarm3St1 to Alarm3St16.
            Alarm3St1 = (view.AlamSt3 & 1) > 0;
            Alarm3St2 = (view.AlamSt3 & 2) > 0;
            Alarm3St3 = (view.AlamSt3 & 4) > 0;
            Alarm3St4 = (view.AlamSt3 & 8) > 0;
            Alarm3St5 = (view.AlamSt3 & 16) > 0;
            Alarm3St6 = (view.AlamSt3 & 32) > 0;
            Alarm3St7 = (view.AlamSt3 & 64) > 0;
            Alarm3St8 = (view.AlamSt3 & 128) > 0;
            Alarm3St9 = (view.AlamSt3 & 256) > 0;
            Alarm3St10 = (view.AlamSt3 & 512) > 0;
            Alarm3St11 = (view.AlamSt3 & 1024) > 0;
            Alarm3St12 = (view.AlamSt3 & 2048) > 0;
            Alarm3St13 = (view.AlamSt3 & 4096) > 0;
            Alarm3St14 = (view.AlamSt3 & 8192) > 0;
            Alarm3St15 = (view.AlamSt3 & 16384) > 0;
            Alarm3St16 = (view.AlamSt3 & 32768) > 0;

            // Same mapping for the fourth word into Alarm4St1 to Alarm4St16.
            Alarm4St1 = (view.AlamSt4 & 1) > 0;
            Alarm4St2 = (view.AlamSt4 & 2) > 0;
            Alarm4St3 = (view.AlamSt4 & 4) > 0;
            Alarm4St4 = (view.AlamSt4 & 8) > 0;
            Alarm4St5 = (view.AlamSt4 & 16) > 0;
            Alarm4St6 = (view.AlamSt4 & 32) > 0;
            Alarm4St7 = (view.AlamSt4 & 64) > 0;
            Alarm4St8 = (view.AlamSt4 & 128) > 0;
            Alarm4St9 = (view.AlamSt4 & 256) > 0;
            Alarm4St10 = (view.AlamSt4 & 512) > 0;
            Alarm4St11 = (view.AlamSt4 & 1024) > 0;
            Alarm4St12 = (view.AlamSt4 & 2048) > 0;
            Alarm4St13 = (view.AlamSt4 & 4096) > 0;
            Alarm4St14 = (view.AlamSt4 & 8192) > 0;
            Alarm4St15 = (view.AlamSt4 & 16384) > 0;
            Alarm4St16 = (view.AlamSt4 & 32768) > 0;
        }

        /// <summary>
        /// Computes a remaining-days count, a color and a bar width for the coolant and for the
        /// main body. Both use the same steps with their own change date and thresholds.
        /// </summary>
        private void SetFilterRemainDate()
        {
            // The cast uses as, so the id must name a ChillerSetting. The per-device values are
            // then picked by the chiller's DeviceNo.
            _LaserManageSetting = _Aurora.SettingEntry[_SettingId] as ChillerSetting;

            // Captured once so both countdowns are measured against the same instant.
            DateTime nowTime = DateTime.Now;

            // Last Coolant
            int diffTime = (int)(nowTime - _LaserManageSetting.GetChillerCurrentValue(_SmcChiller.DeviceNo).CHILLER_LAST_COOLANT_CHANGED).TotalDays;

            // The elapsed days above come from TotalDays cast to int, which truncates; 10.9 days
            // counts as 10. With WATER_TIME_MAX 365 and 300 days elapsed, 65 days remain.
            LastCoolantRemainTime = _LaserManageSetting.WATER_TIME_MAX - diffTime;
            // Color bands use the two coolant warning thresholds and the coolant maximum.
            LastCoolantColor = SetRemainDayColor(diffTime, _LaserManageSetting.WATER_TIME_1, _LaserManageSetting.WATER_TIME_2, _LaserManageSetting.WATER_TIME_MAX);
            // Uses whatever actual width the view last reported, so the bar follows layout
            // resizes.
            LastCoolantRecWidth = SetRemainDayWidth(diffTime, _LaserManageSetting.WATER_TIME_MAX, LastCoolantActualWidth);

            // Main Body
            diffTime = (int)(nowTime - _LaserManageSetting.GetChillerCurrentValue(_SmcChiller.DeviceNo).CHILLER_MAIN_BODY_CHANGED).TotalDays;

            // Same calculation against the main-body change date and the CHILLER_TIME_* limits.
            MainBodyRemainTime = _LaserManageSetting.CHILLER_TIME_MAX - diffTime;
            MainBodyColor = SetRemainDayColor(diffTime, _LaserManageSetting.CHILLER_TIME_1, _LaserManageSetting.CHILLER_TIME_2, _LaserManageSetting.CHILLER_TIME_MAX);
            // Scaled from the main-body grid's reported width, which is 0 until the view sends it.
            MainBodyRecWidth = SetRemainDayWidth(diffTime, _LaserManageSetting.CHILLER_TIME_MAX, MainBodyActualWidth);
        }

        /// <summary>
        /// Picks a band with strict greater-than tests. With warning1 = 180, warning2 = 300 and max
        /// = 365: 180 days is green, 181 is yellow, 301 is orange and 366 is red. The bands only
        /// come out in this order when warning1 &lt; warning2 &lt; max.
        /// </summary>
        private SolidColorBrush SetRemainDayColor(int diffTime, int warningTime1, int warningTime2, int maxTime)
        {
            if (diffTime > maxTime)
                return _Red;
            else if (diffTime > warningTime2)
                return _Orange;
            else if (diffTime > warningTime1)
                return _Yellow;
            else
                return _LightGreen;
        }

        /// <summary>
        /// Returns actualWidth times the fraction of time left. Once elapsed days exceed the
        /// maximum, it returns the full width, so an overdue item shows a full bar (red from
        /// SetRemainDayColor).
        /// </summary>
        private int SetRemainDayWidth(int diffTime, int maxTime, int actualWidth)
        {
            if (diffTime > maxTime)
                return actualWidth;
            else
            {
                // Computed in double to avoid integer division. For example, max 365, 73 days
                // elapsed and width 200 give 292/365 = 0.8, so the bar is 160. Exactly max days
                // gives 0, and a change date in the future gives a fraction above 1.
                double widthTime = (double)(maxTime - diffTime) / maxTime;
                return (int)(actualWidth * widthTime);
            }
        }

        /// <summary>
        /// Alarm1St1 to Alarm1St16 mirror bits 1 to 16 of AlamSt1. They are written on every tick
        /// while the device is activated, and otherwise keep their last values.
        /// </summary>
        bool _Alarm1St1 = false;
        public bool Alarm1St1 { get => _Alarm1St1; set => SetProperty(ref _Alarm1St1, value); }

        bool _Alarm1St2 = false;
        public bool Alarm1St2 { get => _Alarm1St2; set => SetProperty(ref _Alarm1St2, value); }

        bool _Alarm1St3 = false;
        public bool Alarm1St3 { get => _Alarm1St3; set => SetProperty(ref _Alarm1St3, value); }

        bool _Alarm1St4 = false;
        public bool Alarm1St4 { get => _Alarm1St4; set => SetProperty(ref _Alarm1St4, value); }

        bool _Alarm1St5 = false;
        public bool Alarm1St5 { get => _Alarm1St5; set => SetProperty(ref _Alarm1St5, value); }

        bool _Alarm1St6 = false;
        public bool Alarm1St6 { get => _Alarm1St6; set => SetProperty(ref _Alarm1St6, value); }

        bool _Alarm1St7 = false;
        public bool Alarm1St7 { get => _Alarm1St7; set => SetProperty(ref _Alarm1St7, value); }

        bool _Alarm1St8 = false;
        public bool Alarm1St8 { get => _Alarm1St8; set => SetProperty(ref _Alarm1St8, value); }

        bool _Alarm1St9 = false;
        public bool Alarm1St9 { get => _Alarm1St9; set => SetProperty(ref _Alarm1St9, value); }

        bool _Alarm1St10 = false;
        public bool Alarm1St10 { get => _Alarm1St10; set => SetProperty(ref _Alarm1St10, value); }

        bool _Alarm1St11 = false;
        public bool Alarm1St11 { get => _Alarm1St11; set => SetProperty(ref _Alarm1St11, value); }

        bool _Alarm1St12 = false;
        public bool Alarm1St12 { get => _Alarm1St12; set => SetProperty(ref _Alarm1St12, value); }

        bool _Alarm1St13 = false;
        public bool Alarm1St13 { get => _Alarm1St13; set => SetProperty(ref _Alarm1St13, value); }

        bool _Alarm1St14 = false;
        public bool Alarm1St14 { get => _Alarm1St14; set => SetProperty(ref _Alarm1St14, value); }

        bool _Alarm1St15 = false;
        public bool Alarm1St15 { get => _Alarm1St15; set => SetProperty(ref _Alarm1St15, value); }

        bool _Alarm1St16 = false;
        public bool Alarm1St16 { get => _Alarm1St16; set => SetProperty(ref _Alarm1St16, value); }

        /// <summary>
        /// Alarm2St1 to Alarm2St16 mirror bits 1 to 16 of AlamSt2 in the same way.
        /// </summary>
        bool _Alarm2St1 = false;
        public bool Alarm2St1 { get => _Alarm2St1; set => SetProperty(ref _Alarm2St1, value); }

        bool _Alarm2St2 = false;
        public bool Alarm2St2 { get => _Alarm2St2; set => SetProperty(ref _Alarm2St2, value); }

        bool _Alarm2St3 = false;
        public bool Alarm2St3 { get => _Alarm2St3; set => SetProperty(ref _Alarm2St3, value); }

        bool _Alarm2St4 = false;
        public bool Alarm2St4 { get => _Alarm2St4; set => SetProperty(ref _Alarm2St4, value); }

        bool _Alarm2St5 = false;
        public bool Alarm2St5 { get => _Alarm2St5; set => SetProperty(ref _Alarm2St5, value); }

        bool _Alarm2St6 = false;
        public bool Alarm2St6 { get => _Alarm2St6; set => SetProperty(ref _Alarm2St6, value); }

        bool _Alarm2St7 = false;
        public bool Alarm2St7 { get => _Alarm2St7; set => SetProperty(ref _Alarm2St7, value); }

        bool _Alarm2St8 = false;
        public bool Alarm2St8 { get => _Alarm2St8; set => SetProperty(ref _Alarm2St8, value); }

        bool _Alarm2St9 = false;
        public bool Alarm2St9 { get => _Alarm2St9; set => SetProperty(ref _Alarm2St9, value); }

        bool _Alarm2St10 = false;
        public bool Alarm2St10 { get => _Alarm2St10; set => SetProperty(ref _Alarm2St10, value); }

        bool _Alarm2St11 = false;
        public bool Alarm2St11 { get => _Alarm2St11; set => SetProperty(ref _Alarm2St11, value); }

        bool _Alarm2St12 = false;
        public bool Alarm2St12 { get => _Alarm2St12; set => SetProperty(ref _Alarm2St12, value); }

        bool _Alarm2St13 = false;
        public bool Alarm2St13 { get => _Alarm2St13; set => SetProperty(ref _Alarm2St13, value); }

        bool _Alarm2St14 = false;
        public bool Alarm2St14 { get => _Alarm2St14; set => SetProperty(ref _Alarm2St14, value); }

        bool _Alarm2St15 = false;
        public bool Alarm2St15 { get => _Alarm2St15; set => SetProperty(ref _Alarm2St15, value); }

        bool _Alarm2St16 = false;
        public bool Alarm2St16 { get => _Alarm2St16; set => SetProperty(ref _Alarm2St16, value); }

        /// <summary>
        /// Alarm3St1 to Alarm3St16 mirror bits 1 to 16 of AlamSt3.
        /// </summary>
        bool _Alarm3St1 = false;
        public bool Alarm3St1 { get => _Alarm3St1; set => SetProperty(ref _Alarm3St1, value); }

        bool _Alarm3St2 = false;
        public bool Alarm3St2 { get => _Alarm3St2; set => SetProperty(ref _Alarm3St2, value); }

        bool _Alarm3St3 = false;
        public bool Alarm3St3 { get => _Alarm3St3; set => SetProperty(ref _Alarm3St3, value); }

        bool _Alarm3St4 = false;
        public bool Alarm3St4 { get => _Alarm3St4; set => SetProperty(ref _Alarm3St4, value); }

        bool _Alarm3St5 = false;
        public bool Alarm3St5 { get => _Alarm3St5; set => SetProperty(ref _Alarm3St5, value); }

        bool _Alarm3St6 = false;
        public bool Alarm3St6 { get => _Alarm3St6; set => SetProperty(ref _Alarm3St6, value); }

        bool _Alarm3St7 = false;
        public bool Alarm3St7 { get => _Alarm3St7; set => SetProperty(ref _Alarm3St7, value); }

        bool _Alarm3St8 = false;
        public bool Alarm3St8 { get => _Alarm3St8; set => SetProperty(ref _Alarm3St8, value); }

        bool _Alarm3St9 = false;
        public bool Alarm3St9 { get => _Alarm3St9; set => SetProperty(ref _Alarm3St9, value); }

        bool _Alarm3St10 = false;
        public bool Alarm3St10 { get => _Alarm3St10; set => SetProperty(ref _Alarm3St10, value); }

        bool _Alarm3St11 = false;
        public bool Alarm3St11 { get => _Alarm3St11; set => SetProperty(ref _Alarm3St11, value); }

        bool _Alarm3St12 = false;
        public bool Alarm3St12 { get => _Alarm3St12; set => SetProperty(ref _Alarm3St12, value); }

        bool _Alarm3St13 = false;
        public bool Alarm3St13 { get => _Alarm3St13; set => SetProperty(ref _Alarm3St13, value); }

        bool _Alarm3St14 = false;
        public bool Alarm3St14 { get => _Alarm3St14; set => SetProperty(ref _Alarm3St14, value); }

        bool _Alarm3St15 = false;
        public bool Alarm3St15 { get => _Alarm3St15; set => SetProperty(ref _Alarm3St15, value); }

        bool _Alarm3St16 = false;
        public bool Alarm3St16 { get => _Alarm3St16; set => SetProperty(ref _Alarm3St16, value); }

        /// <summary>
        /// Alarm4St1 to Alarm4St16 mirror bits 1 to 16 of AlamSt4, the last of the four words
        /// decoded in OnMonitoring.
        /// </summary>
        bool _Alarm4St1 = false;
        public bool Alarm4St1 { get => _Alarm4St1; set => SetProperty(ref _Alarm4St1, value); }

        bool _Alarm4St2 = false;
        public bool Alarm4St2 { get => _Alarm4St2; set => SetProperty(ref _Alarm4St2, value); }

        bool _Alarm4St3 = false;
        public bool Alarm4St3 { get => _Alarm4St3; set => SetProperty(ref _Alarm4St3, value); }

        bool _Alarm4St4 = false;
        public bool Alarm4St4 { get => _Alarm4St4; set => SetProperty(ref _Alarm4St4, value); }

        bool _Alarm4St5 = false;
        public bool Alarm4St5 { get => _Alarm4St5; set => SetProperty(ref _Alarm4St5, value); }

        bool _Alarm4St6 = false;
        public bool Alarm4St6 { get => _Alarm4St6; set => SetProperty(ref _Alarm4St6, value); }

        bool _Alarm4St7 = false;
        public bool Alarm4St7 { get => _Alarm4St7; set => SetProperty(ref _Alarm4St7, value); }

        bool _Alarm4St8 = false;
        public bool Alarm4St8 { get => _Alarm4St8; set => SetProperty(ref _Alarm4St8, value); }

        bool _Alarm4St9 = false;
        public bool Alarm4St9 { get => _Alarm4St9; set => SetProperty(ref _Alarm4St9, value); }

        bool _Alarm4St10 = false;
        public bool Alarm4St10 { get => _Alarm4St10; set => SetProperty(ref _Alarm4St10, value); }

        bool _Alarm4St11 = false;
        public bool Alarm4St11 { get => _Alarm4St11; set => SetProperty(ref _Alarm4St11, value); }

        bool _Alarm4St12 = false;
        public bool Alarm4St12 { get => _Alarm4St12; set => SetProperty(ref _Alarm4St12, value); }

        bool _Alarm4St13 = false;
        public bool Alarm4St13 { get => _Alarm4St13; set => SetProperty(ref _Alarm4St13, value); }

        bool _Alarm4St14 = false;
        public bool Alarm4St14 { get => _Alarm4St14; set => SetProperty(ref _Alarm4St14, value); }

        bool _Alarm4St15 = false;
        public bool Alarm4St15 { get => _Alarm4St15; set => SetProperty(ref _Alarm4St15, value); }

        bool _Alarm4St16 = false;
        public bool Alarm4St16 { get => _Alarm4St16; set => SetProperty(ref _Alarm4St16, value); }
    }
}
