/*
 * Drives a chiller over a serial port with ASCII frames: STX, a two-character command, a length
 * digit, that many data characters, then CR. Setters send one frame and report only whether it was
 * written. Getters send command "01" with a one-digit item code and parse the data field of the
 * reply. Every exchange runs under LockThis. DoActivate must open the port first; while it is
 * closed, setters return false and getters return -1000000.
 */
using System.Text;
using Aurora.Api;
using Aurora.Api.Devices;


using DongShin =AuroraChiller;

namespace AuroraChiller
{
	public class DongShinChiller : DongShin.DongShinChillerBase
	{
		/// <summary>
		/// Read command; the item to read follows it as one ASCII digit built from the codes below,
		/// so code 7 is sent as '7'.
		/// </summary>
		public const string OP_GET = "01";

		public const int OP_GET_COOLING_STATUS = 1;//1이면 Off-1이면 On
		public const int OP_GET_TARGET_TEMP = 2;
		public const int OP_GET_LOW_TEMP1 = 3;
		public const int OP_GET_LOW_TEMP2 = 4;
		public const int OP_GET_HIGH_TEMP1 = 5;
		public const int OP_GET_HIGH_TEMP2 = 6;
		public const int OP_GET_CURRENT_TEMP = 7;
		public const int OP_GET_ERROR = 8; //-은 현재 이상 없음, 0은 저온 1~2차, 1은 고온 1~2차 1+은 경고



		/// <summary>
		/// SetValue(string, double) takes only "12" to "16"; "11" goes through the bool overload.
		/// </summary>
		public const string OP_SET_COOLING_STATUS = "11";
		public const string OP_SET_TARGET_TEMP = "12";
		public const string OP_SET_LOW_TEMP1 = "13";
		public const string OP_SET_LOW_TEMP2 = "14";
		public const string OP_SET_HIGH_TEMP1 = "15";
		public const string OP_SET_HIGH_TEMP2 = "16";


		/// <summary>
		/// BYTE_0, BYTE_1 and BYTE_5 are the ASCII digits '0', '1' and '5', used as length digits
		/// and as the base for item codes.
		/// </summary>
		public const byte BYTE_STX = 0x02;
		public const byte BYTE_CR = 0x0D;
		public const byte BYTE_0 = 0x30;
		public const byte BYTE_1 = 0x31;
		public const byte BYTE_5 = 0x35;

		private DongShinChillerBase.Config _Config;

		public DongShinChiller(string deviceId)
			: base(deviceId)
		{
		}

		/// <summary>
		/// Returns 0 at once when the port is already open, skipping Open and Init; otherwise
		/// returns Open's nonzero code, or Init's result once Open gives 0.
		/// </summary>
		protected override int DoActivate(Aurora.Api.IDeviceConfig config)
		{
			_Config = config as DongShinChillerBase.Config;
			if (IsPortOpen()) //포트가 열렸으면 나간다.
			{
				return 0;
			}
			int result = Open(_Config.ConnConfig as SerialConnConfig);
			if (result != 0) //커넥션 시도
			{
				return result;
			}
			return Init(); //초기화
		}

		private int Init()
		{
			return 0;
		}

		protected override int DoDeactivate()
		{
			return Close();
		}

		public override bool SetCooling(bool bOn)
		{
			return SetValue(OP_SET_COOLING_STATUS, bOn);
		}
		public override bool SetTargetTemp(double temp)
		{
			return SetValue(OP_SET_TARGET_TEMP, temp);
		}
		public override bool SetLowTemp1(double temp)
		{
			return SetValue(OP_SET_LOW_TEMP1, temp);
		}
		public override bool SetLowTemp2(double temp)
		{
			return SetValue(OP_SET_LOW_TEMP2, temp);
		}
		public override bool SetHighTemp1(double temp)
		{
			return SetValue(OP_SET_HIGH_TEMP1, temp);
		}
		public override bool SetHighTemp2(double temp)
		{
			return SetValue(OP_SET_HIGH_TEMP2, temp);
		}

		/// <summary>
		/// Builds a 10-byte frame: STX, the two command characters, length '5', a sign, four value
		/// characters, then CR; "12" with -5.3 gives STX '1' '2' '5' '-' '0' '5' '.' '3' CR. No
		/// reply is read.
		/// </summary>
		private bool SetValue(string cmd, double value)
		{
			if (IsPortOpen() == false)
			{
				return false;
			}

			lock (this.LockThis)
			{
				byte[] cmds = System.Text.Encoding.Default.GetBytes(cmd);
				if (cmds[0] != BYTE_1 || !(cmds[1] >= (int)'2' && cmds[1] <= (int)'6'))
				{
					return false;
				}
				// Formats the magnitude with one decimal and at least two integer digits, with a '.'
				// whatever the culture, so 5.3 becomes "05.3" and 23.5 becomes "23.5". A value of 100
				// or more gives five bytes, which the four value bytes cannot carry, and is refused.
				byte[] values = System.Text.Encoding.Default.GetBytes(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:00.0}", System.Math.Abs(value)));
				// Rounding can push a value past the limit: 99.96 formats as "100.0" and is
				// refused.
				if (values.Length != 4)
				{
					return false;
				}

				byte[] buffer = new byte[10] { BYTE_STX, cmds[0], cmds[1], BYTE_5, value < 0 ? System.Convert.ToByte('-') : System.Convert.ToByte('+'),
					values[0], values[1], values[2], values[3], BYTE_CR };

				return Write(buffer, 0);
			}
		}
		/// <summary>
		/// Sends STX, '1', '1', length '1', then '1' for on or '0' for off, then CR; any other
		/// command is refused.
		/// </summary>
		private bool SetValue(string cmd, bool value)
		{
			if (IsPortOpen() == false)
			{
				return false;
			}

			lock (this.LockThis)
			{
				if(cmd != OP_SET_COOLING_STATUS)
					return false;

				byte[] buffer = new byte[6];
				byte[] cmds = System.Text.Encoding.Default.GetBytes(cmd);
				buffer[0] = BYTE_STX;
				buffer[1] = cmds[0];
				buffer[2] = cmds[1];
				buffer[3] = BYTE_1;
				buffer[4] = value ? (byte)'1' : (byte)'0'; 
				buffer[5] = BYTE_CR;

				return Write(buffer, 0);
			}
		}
		public override int GetCoolingOnStatus()
		{
			return GetValueInt(OP_GET, OP_GET_COOLING_STATUS);
		}
		public override double GetTargetTemp()
		{
			return GetValueDouble(OP_GET, OP_GET_TARGET_TEMP);
		}
		public override double GetLowTemp1()
		{
			return GetValueDouble(OP_GET, OP_GET_LOW_TEMP1);
		}
		public override double GetLowTemp2()
		{
			return GetValueDouble(OP_GET, OP_GET_LOW_TEMP2);
		}
		public override double GetHighTemp1()
		{
			return GetValueDouble(OP_GET, OP_GET_HIGH_TEMP1);
		}
		public override double GetHighTemp2()
		{
			return GetValueDouble(OP_GET, OP_GET_HIGH_TEMP2);
		}
		public override double GetCurrentTemp()
		{
			return GetValueDouble(OP_GET, OP_GET_CURRENT_TEMP);
		}
		public override int GetError()
		{
			return GetValueInt(OP_GET, OP_GET_ERROR);
		}
		/// <summary>
		/// Gives -1000000 when the port is closed, the exchange fails or the reply fails
		/// CheckNumberString, so callers must tell that value from a reading.
		/// </summary>
		private int GetValueInt(string cmd, int code)
		{
			string str = GetValueString(cmd, code);
			if (CheckNumberString(str))
			{
				return System.Convert.ToInt32(str);
			}
			return -1000000;
		}
		/// <summary>
		/// The invariant culture makes '.' the decimal point on any machine; failures give
		/// -1000000.0.
		/// </summary>
		private double GetValueDouble(string cmd, int code)
		{
			string str = GetValueString(cmd, code);
			if (CheckNumberString(str))
			{
				return System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
			}
			return -1000000.0;
		}

		 
		private string GetValueString(string cmd, int value)//STX, CMD1, CMD2, ADDR1, CR
		{
			if (IsPortOpen() == false)
			{
				return string.Empty;
			}

			lock (this.LockThis)
			{
				if(cmd != OP_GET)
				{
					return string.Empty;
				}

				byte[] buffer = new byte[6];
				byte[] cmds = System.Text.Encoding.Default.GetBytes(cmd);
				buffer[0] = BYTE_STX;
				buffer[1] = cmds[0];
				buffer[2] = cmds[1];
				buffer[3] = BYTE_1;
				buffer[4] = (byte)(BYTE_0 + value);
				buffer[5] = BYTE_CR;


				string str = string.Empty;
				// The reply reads like the set frames: STX, "01", a length digit, that many data
				// characters, CR.
				byte[] reply = new byte[16];
				if (Write(buffer, 0))
				{
					int count = ReadMessage(reply, BYTE_STX, BYTE_CR);
					// The count must be five framing bytes plus the length digit's value. A reply
					// STX '0' '1' '5' '+' '2' '3' '.' '5' CR has count 10 and length 5, so 5 + 5 =
					// 10 and the five characters from index 4, "+23.5", are returned; otherwise
					// the empty string stays.
					if (count == 5 + reply[3] - BYTE_0)
					{
						str = System.Text.Encoding.Default.GetString(reply, 4, count - 5);
					}
				}

				return str;
			}
		}
		/// <summary>
		/// Accepts an optional sign and then numbers such as "23.5", "+05.3" or "-0"; rejects the
		/// empty string, a lone sign, ".5" and "5.".
		/// </summary>
		private bool CheckNumberString(string str)
		{
			if (str == string.Empty)
			{
				return false;
			}
			
			byte[] values = System.Text.Encoding.Default.GetBytes(str);
			int idx = 0;
			if (values[idx] == '-' || values[idx] == '+')
			{
				++idx;
			}
			// A sign alone is no number.
			if (idx >= values.Length)
			{
				return false;
			}

			// A leading zero must be followed by '.' or a digit, so "0.5" and "05" pass but "0x"
			// fails; a zero alone, signed or not, passes.
			if (values[idx] == '0')
			{
				if (values.Length == idx + 1)
				{
					return true;
				}

				++idx;
				if (values[idx] != '.' && !IsDigit(values[idx]))
				{
					return false;
				}
				++idx;
			}
			
			int nCntPoint = 0;
			// Digits taken with a leading zero count, so the '.' of "05.3" sits after a digit.
			int nPos = idx > 0 && IsDigit(values[idx - 1]) ? 1 : 0;
			// nPos counts characters taken, so inside this loop a '.' passes only once, only after
			// a digit and only when more follows.
			for (; idx < values.Length; ++nPos)
			{
				if (!IsDigit(values[idx]))
				{
					if (values[idx] != '.' || nCntPoint != 0 || nPos <= 0)
					{
						return false;
					}

					++idx;
					if (idx >= values.Length)
					{
						return false;
					}

					++nCntPoint;
					continue;
				}

				++idx;
			}

			return true;
		}
		

		private bool IsDigit(byte b)
		{
			return b >= '0' && b <= '9' ? true : false;
		}
	}
}
