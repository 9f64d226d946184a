/*
 * Declares the chiller contract, with setters that report success and getters that return
 * readings. Its Config defaults to a serial link at 19200 baud, 8 data bits, no parity and one
 * stop bit. The serial driver and the mock both derive from it, so callers can use either.
 */
using System.IO.Ports;
using Aurora.Api.Devices;
using Aurora.Api;

namespace AuroraChiller
{
	public abstract class DongShinChillerBase : SerialPortDevice
	{
		public abstract bool SetCooling(bool bOn);
		public abstract bool SetTargetTemp(double temp);
		public abstract bool SetLowTemp1(double temp);
		public abstract bool SetLowTemp2(double temp);
		public abstract bool SetHighTemp1(double temp);
		public abstract bool SetHighTemp2(double temp);

		public abstract int GetCoolingOnStatus();
		public abstract double GetTargetTemp();
		public abstract double GetLowTemp1();
		public abstract double GetLowTemp2();
		public abstract double GetHighTemp1();
		public abstract double GetHighTemp2();
		public abstract double GetCurrentTemp();
		public abstract int GetError();

		/// <summary>
		/// ConnConfig can be replaced after construction; the serial driver reads it back with an
		/// as-cast to SerialConnConfig.
		/// </summary>
		public class Config : IDeviceConfig
		{
			#region IDeviceConfig Members
			public IConnConfig ConnConfig
			{
				get;
				set;
			}
			#endregion
			public Config()
			{
				ConnConfig = new SerialConnConfig()
				{
					BaudRate = 19200,
					Parity = Parity.None,
					StopBits = StopBits.One,
					DataBits = 8
				};
			}

			public static Config CreateDefault()
			{
				return new Config();
			}
		}

		public DongShinChillerBase(string deviceId)
			: base(deviceId, false)
		{
		}
	}
}
