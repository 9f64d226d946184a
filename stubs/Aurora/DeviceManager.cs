// Stand-in for the host framework's device manager (namespace Aurora.Api.Manager), which is not to
// be had: it keeps each device with its config, activates and deactivates it, and tells the event
// bus.
using System.Collections.Generic;
using Aurora.Api.Devices;

namespace Aurora.Api.Manager
{
    public interface IDeviceManager
    {
        SerialPortDevice this[string deviceId] { get; }
        IDeviceConfig GetDeviceConfig(string deviceId);
    }

    public class DeviceManager : IDeviceManager, IDeviceEntry
    {
        public const string DEVICE_ACTIVATED = "AURORA_SYS_DEVICE_ACTIVATED";
        public const string DEVICE_DEACTIVATED = "AURORA_SYS_DEVICE_DEACTIVATED";

        readonly EventObservable _Events;
        readonly Dictionary<string, SerialPortDevice> _Devices = new Dictionary<string, SerialPortDevice>();
        readonly Dictionary<string, IDeviceConfig> _Configs = new Dictionary<string, IDeviceConfig>();

        public DeviceManager(EventObservable events)
        {
            _Events = events;
        }

        public SerialPortDevice this[string deviceId] => _Devices[deviceId];

        public IDeviceConfig GetDeviceConfig(string deviceId)
        {
            return _Configs[deviceId];
        }

        public void Register(SerialPortDevice device, IDeviceConfig config)
        {
            _Devices[device.DeviceId] = device;
            _Configs[device.DeviceId] = config;
        }

        /// <summary>
        /// Gives the device's own result: 0 when it is activated, else its error code.
        /// </summary>
        public int Activate(string deviceId)
        {
            int ret = _Devices[deviceId].Activate(_Configs[deviceId]);
            if (ret == 0)
                _Events.Publish(DEVICE_ACTIVATED, deviceId);
            return ret;
        }

        public int Deactivate(string deviceId)
        {
            int ret = _Devices[deviceId].Deactivate();
            _Events.Publish(DEVICE_DEACTIVATED, deviceId);
            return ret;
        }
    }
}
