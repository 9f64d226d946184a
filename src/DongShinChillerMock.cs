/*
 * Stands in for the chiller without a port. Setters store values in fields and return true, and
 * getters return the stored values. Activation resets cooling to on, the target to 200.0 and the
 * limits to 0.0, and deactivation does nothing. The OP_ and BYTE_ constants match the serial
 * driver's and are not used by this class's code.
 */
using Aurora.Api.Devices;
namespace AuroraChiller
{
	public class DongShinChillerMock : DongShinChillerBase
	{
		public const string OP_GET = "01";

		public const int OP_GET_COOLING_STATUS = 1;//1이면 Off-1이면 On
		public const int OP_GET_TARGET_TEMP = 2;
		public const int OP_GET_LOW_TEMP1 = 3;
		public const int OP_GET_LOW_TEMP2 = 4;
		public const int OP_GET_HIGH_TEMP1 = 5;
		public const int OP_GET_HIGH_TEMP2 = 6;
		public const int OP_GET_CURRENT_TEMP = 7;
		public const int OP_GET_ERROR = 8; //-은 현재 이상 없음, 0은 저온 1~2차, 1은 고온 1~2차 1+은 경고



		public const string OP_SET_COOLING_STATUS = "11";
		public const string OP_SET_TARGET_TEMP = "12";
		public const string OP_SET_LOW_TEMP1 = "13";
		public const string OP_SET_LOW_TEMP2 = "14";
		public const string OP_SET_HIGH_TEMP1 = "15";
		public const string OP_SET_HIGH_TEMP2 = "16";


		public const byte BYTE_STX = 0x02;
		public const byte BYTE_CR = 0x0D;
		public const byte BYTE_0 = 0x30;
		public const byte BYTE_1 = 0x31;
		public const byte BYTE_5 = 0x35;

		/// <summary>
		/// Hold the last values set; nothing sends them to a device.
		/// </summary>
		private bool coolingState = false;
		private double targetTemp = 0.0;
		private double lowTemp1 = 0.0;
		private double lowTemp2 = 0.0;
		private double highTemp1 = 0.0;
		private double highTemp2 = 0.0;

		public DongShinChillerMock(string deviceId)
			: base(deviceId)
		{

		}

		protected override int DoActivate(Aurora.Api.IDeviceConfig config)
		{
			return Init(); //초기화
		}

		private int Init()
		{
			coolingState = true;
			targetTemp = 200.0;
			lowTemp1 = 0.0;
			lowTemp2 = 0.0;
			highTemp1 = 0.0;
			highTemp2 = 0.0;
			return 0;
		}
		protected override int DoDeactivate()
		{
			return 0;
		}

		public override bool SetCooling(bool bOn)
		{
			coolingState = bOn;
			return true;
		}
		public override bool SetTargetTemp(double temp)
		{
			targetTemp = temp;
			return true;
		}
		public override bool SetLowTemp1(double temp)
		{
			lowTemp1 = temp;
			return true;
		}
		public override bool SetLowTemp2(double temp)
		{
			lowTemp2 = temp;
			return true;
		}
		public override bool SetHighTemp1(double temp)
		{
			highTemp1 = temp;
			return true;
		}
		public override bool SetHighTemp2(double temp)
		{
			highTemp2 = temp;
			return true;
		}
		public override int GetCoolingOnStatus()
		{
			// Each read flips the state before returning it. Right after activation, with cooling
			// on, the first read gives 0 and the next gives 1. SetCooling(true) followed by a read
			// also gives 0.
			coolingState = !coolingState;
			return System.Convert.ToInt32(coolingState);
		}
		public override double GetTargetTemp()
		{
			return targetTemp;
		}
		public override double GetLowTemp1()
		{
			return lowTemp1;
		}
		public override double GetLowTemp2()
		{
			return lowTemp2;
		}
		public override double GetHighTemp1()
		{
			return highTemp1;
		}
		public override double GetHighTemp2()
		{
			return highTemp2;
		}
		public override double GetCurrentTemp()
		{
			// A new Random on each call gives an integer from 100 to 199, since the upper bound is
			// excluded.
			return new System.Random().Next(100, 200);
		}
		public override int GetError()
		{
			// No error is ever reported.
			return 0;
		}
	}
}
