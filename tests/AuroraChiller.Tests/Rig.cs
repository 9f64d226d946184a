using System;
using Aurora;
using Aurora.Api;
using Aurora.Api.Devices;
using Aurora.Api.Manager;
using ChillerDevice;

namespace AuroraChiller.Tests
{
    /// <summary>
    /// The host's part: an environment with one driver registered against a device stand-in on a
    /// free port of this machine. Activate goes through the device manager.
    /// </summary>
    sealed class Rig<TDevice> : IDisposable where TDevice : DeviceServer
    {
        public const string DEVICE_ID = "CHILLER_0";

        public readonly AuroraEnvironment Aurora = new AuroraEnvironment();
        public readonly TDevice Device;
        public readonly SerialPortDevice Driver;

        public Rig(Func<int, TDevice> device, SerialPortDevice driver, IDeviceConfig config)
        {
            Device = device(0);
            Driver = driver;
            ((SerialConnConfig)config.ConnConfig).PortName = "127.0.0.1:" + Device.Port;
            Manager.Register(driver, config);
        }

        public DeviceManager Manager => (DeviceManager)Aurora.DeviceManager;

        public int Activate()
        {
            return Manager.Activate(DEVICE_ID);
        }

        public void Dispose()
        {
            Driver.Deactivate();
            Device.Dispose();
        }
    }
}
