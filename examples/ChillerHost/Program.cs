// The host's part, and no more: one SmcChiller and its setting in the host stand-in's environment,
// and one window with the three panels.
// Usage: ChillerHost.exe [HOST:PORT of the chiller, 127.0.0.1:5020 when left out]
using System;
using System.Windows;
using System.Windows.Controls;
using Aurora;
using Aurora.Api.Devices;
using Aurora.Api.Manager;
using AuroraChiller;
using AuroraChiller.SMC;
using Scriber.Views.Devices;

namespace ChillerHost
{
    static class Program
    {
        const string DEVICE_ID = "SMC_CHILLER";
        const string SETTING_ID = "CHILLER_SETTING";

        /// <summary>
        /// WPF needs its UI thread to be single-threaded apartment, so Main carries STAThread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var aurora = new AuroraEnvironment();
            // The concrete DeviceManager is needed because Register and Activate, used below, are
            // called on it rather than on IDeviceManager.
            var manager = (DeviceManager)aurora.DeviceManager;

            var portName = args.Length > 0 ? args[0] : "127.0.0.1:5020";
            var config = SmcChiller.Config.CreateDefault();
            ((SerialConnConfig)config.ConnConfig).PortName = portName;
            // The panels' view models find the device and the setting by DEVICE_ID and SETTING_ID,
            // so these ids must match the ones registered here.
            manager.Register(new SmcChiller(DEVICE_ID, 0), config);
            // ChillerSetting(1) holds one set of current values, at zero-based number 0.
            aurora.SettingEntry[SETTING_ID] = new ChillerSetting(1)
            {
                WATER_TIME_1 = 90,
                WATER_TIME_2 = 150,
                WATER_TIME_MAX = 180,
                CHILLER_TIME_1 = 1000,
                CHILLER_TIME_2 = 1500,
                CHILLER_TIME_MAX = 1800
            };

            var app = new Application();
            var panels = new StackPanel();
            panels.Children.Add(new UCSMCChillerDevice { DataContext = new UCSMCChillerDeviceViewModel(aurora, DEVICE_ID) });
            panels.Children.Add(new UCLaserManagementMonitoring { DataContext = new UCLaserManagementMonitoringViewModel(aurora, DEVICE_ID, SETTING_ID) });
            panels.Children.Add(new UCChillerMonitoring_NoSimpleProtocol { DataContext = new UCChillerMonitoringViewModel(aurora, DEVICE_ID, SETTING_ID) });

            // Activation comes after the view models are built, so the DEVICE_ACTIVATED message
            // that the manager publishes on success goes out once they exist.
            int ret = manager.Activate(DEVICE_ID);
            var title = string.Format(ret == 0 ? "Chiller at {0}" : "Chiller at {0}: activation failed ({1})", portName, ret);
            // Run blocks until the window closes; the ScrollViewer lets the three stacked panels
            // be taller than the 900-pixel window.
            app.Run(new Window { Title = title, Width = 720, Height = 900, Content = new ScrollViewer { Content = panels } });
        }
    }
}
