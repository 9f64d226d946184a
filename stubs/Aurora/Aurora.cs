// Stand-in for the host framework (namespaces Aurora.*), which is not to be had: the environment
// that the host hands to a plug-in, its setting entry and its event bus.
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Aurora.Api;
using Aurora.Api.Manager;

namespace Aurora
{
    public interface IAuroraEnvironment
    {
        IDeviceManager DeviceManager { get; }
        SettingEntry SettingEntry { get; }
        EventObservable EventObservable { get; }
    }

    public class AuroraEnvironment : IAuroraEnvironment
    {
        public EventObservable EventObservable { get; } = new EventObservable();
        public SettingEntry SettingEntry { get; } = new SettingEntry();
        public IDeviceManager DeviceManager { get; }

        public AuroraEnvironment()
        {
            DeviceManager = new DeviceManager(EventObservable);
        }
    }
}

namespace Aurora.Api
{
    public interface IConnConfig
    {
    }

    public interface IDeviceConfig
    {
        IConnConfig ConnConfig { get; set; }
    }

    public interface ISettingItem
    {
    }

    public interface IDeviceEntry
    {
        Devices.SerialPortDevice this[string deviceId] { get; }
    }

    /// <summary>
    /// Hands out the setting item registered under an id.
    /// </summary>
    public class SettingEntry
    {
        readonly Dictionary<string, ISettingItem> _Items = new Dictionary<string, ISettingItem>();

        public ISettingItem this[string settingId]
        {
            get { lock (_Items) return _Items[settingId]; }
            set { lock (_Items) _Items[settingId] = value; }
        }
    }

    public class EventMessage
    {
        public string Name { get; set; }
        public object Param { get; set; }
    }

    /// <summary>
    /// The host's event bus: Publish sends a named message to every subscriber of that name.
    /// </summary>
    public class EventObservable
    {
        readonly Subject<EventMessage> _Messages = new Subject<EventMessage>();

        public IObservable<EventMessage> AsObservable(string name)
        {
            return _Messages.Where(msg => msg.Name == name);
        }

        public void Publish(string name, object param)
        {
            _Messages.OnNext(new EventMessage { Name = name, Param = param });
        }
    }
}
