/*
 * Shows how many days remain until a chiller's coolant change, in a one-item list bound to a view.
 * The constructor looks up the chiller device and its ChillerSetting by id and builds the list
 * item. Nothing updates until the view reports it is visible: VisibleChanged starts a 500 ms
 * DispatcherTimer, and each tick recomputes the item while the chiller is activated, connected and
 * answers a temperature read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;
using Aurora;
using Aurora.Api;
using Aurora.View;

namespace AuroraChiller.SMC
{
    public class UCLaserManagementMonitoringViewModel : NotifyPropertyChangedBase
    {
        private readonly SmcChiller Chiller;
        public ICommand CMD_VisibleChanged { get; }

        public int ListSelectedIndexDegree
        {
            get => _ListSelectedIndexDegree;
            set => SetProperty(ref _ListSelectedIndexDegree, value);
        }

        public List<LaserManagement> LaserManagementList { get; }

        public UCLaserManagementMonitoringViewModel(IAuroraEnvironment aurora, string deviceId, string settingId)
        {
            // The `as` casts give null when the id maps to another type, and the next lines then
            // throw.
            Chiller = aurora.DeviceManager[deviceId] as SmcChiller;
            CMD_VisibleChanged = new DelegateCommand(VisibleChanged);

            LaserManagementList = new List<LaserManagement>();

            _ChillerSetting = aurora.SettingEntry[settingId] as ChillerSetting;

		
	// CurrentValue stays 0 until the first successful tick after the view becomes visible.
	LaserManagementList.Add(new LaserManagement
	{
		Index = Chiller.DeviceNo,
		Name = $"칠러_1 교체 남은 시간",
		                            CurrentValue = 0,
		                            MaxValue = _ChillerSetting.WATER_TIME_MAX,
		                            Warning1 = _ChillerSetting.WATER_TIME_1,
		                            Warning2 = _ChillerSetting.WATER_TIME_2,
		                            Unit = "Day"
		                        });
		

            // The timer is created stopped, and only VisibleChanged starts or stops it.
            MonitorTimer = new DispatcherTimer();
            MonitorTimer.Tick += OnMonitoring;
            MonitorTimer.Interval = TimeSpan.FromMilliseconds(500);
        }

        /// <summary>
        /// DispatcherTimer raises Tick on the dispatcher thread, so the list item is updated on the
        /// UI thread.
        /// </summary>
        private void OnMonitoring(object sender, EventArgs e)
        {
            if (!Chiller.IsActivated || !Chiller.IsConnected())
                return;

            // A failed read leaves the last shown value in place, as a disconnected chiller does.
            var ret = Chiller.GetCurrentTemp(1, out var curTemp);
            // Example: with WATER_TIME_MAX 90 and a change 30.6 days ago, TotalDays truncates to
            // 30 and the item shows 60. The value goes negative once the change is overdue.
            if (ret != 0)
                return;
		// The item shows the days left until the coolant change, as the chiller panel counts them.
		LaserManagementList[0].CurrentValue = _ChillerSetting.WATER_TIME_MAX - (int)(DateTime.Now - _ChillerSetting.GetChillerCurrentValue(Chiller.DeviceNo).CHILLER_LAST_COOLANT_CHANGED).TotalDays;
		// The limits are copied again on each tick, so edits to the setting reach the item without
		// rebuilding the list.
		LaserManagementList[0].MaxValue = _ChillerSetting.WATER_TIME_MAX;
		LaserManagementList[0].Warning1 = _ChillerSetting.WATER_TIME_1;
		LaserManagementList[0].Warning2 = _ChillerSetting.WATER_TIME_2;
        }
        readonly ChillerSetting _ChillerSetting;
        readonly DispatcherTimer MonitorTimer;

        private int _ListSelectedIndexDegree;

        private void VisibleChanged(object obj)
        {
            // obj must be a boxed bool, or the cast throws.
            bool currentStatus = (bool)obj;

            if (currentStatus)
                MonitorTimer.Start();
            else
                MonitorTimer.Stop();
        }


    }
}
