/*
 * Drives a chiller over a serial port using two framings. The first is an STX/ETX command protocol
 * with an optional XOR BCC, used for the PV1, SV1, LOC and STR commands; the second is a
 * colon-started hex register protocol with a two-character LRC and CR LF, used for the bulk status
 * read and for register writes. DoActivate must run first, because it stores the Config that
 * supplies the slave address, BCC setting and alarm ranges, and it opens the port unless
 * simulation is on. UpdateMonitoringItems fills the shared MonitoringItems cache from a register
 * read and re-rates the temperature status, and outside simulation the getters serve that cache.
 * Every port exchange writes one request and reads one reply while holding LockThis; the int
 * results are 0 for success, -4000000 for a closed port or failed write, and -1000000 for a failed
 * or rejected reply.
 */
using Aurora.Api;
using Aurora.Api.Devices;
using PropertyTools.DataAnnotations;
using ServiceSimulator.Extension;
using System;
using System.IO.Ports;
using System.Text;

namespace AuroraChiller
{
    /// <summary>
    /// SMC CASTER-03 Chiller 클래스입니다.
    /// </summary>
    public class SmcChiller : SerialPortDevice
    {
        #region //----- 상수 //-----

        /// <summary>
        /// These bytes frame the STX/ETX command protocol: a request or reply starts with BYTE_STX
        /// and has BYTE_ETX just before the optional BCC, and byte 3 of a reply is BYTE_ACK when
        /// the chiller accepted it.
        /// </summary>
        public const Byte BYTE_STX = 0x02;                 // Start of Text
        public const Byte BYTE_ETX = 0x03;                 // End of Text
        public const Byte BYTE_ACK = 0x06;                 // Acknowledge Mode
        public const Byte BYTE_NAK = 0x15;                 // Negative Acknowledge Mode
        /// <summary>
        /// ASCII '0'. It fills the tenths digit of every write request, and is subtracted from byte
        /// 4 of a rejected reply to turn that digit into a ChillerErrorCode.
        /// </summary>
        public const Byte BYTE_0 = 0x30;
        public const Byte BYTE_1 = 0x31;
        public const Byte BYTE_5 = 0x35;
        public const Byte BYTE_CR = 0x0d;           // Carrige Return
        public const Byte BYTE_LF = 0x0a;           // Line Feed

        // Command
        public const String CMD_PV1 = "PV1";
        /// <summary>
        /// SV1 and PV1 are sent only on the simple-mode paths of GetTargetTemp and GetCurrentTemp;
        /// LOC is read and written by the key lock methods, and STR is sent by SaveData.
        /// </summary>
        public const String CMD_SV1 = "SV1";
        public const String CMD_LOC = "LOC";        // Key Lock Setting Value
        public const String CMD_STR = "STR";        // RAM->ROM 저장 명령어

        // SMC Chiller Request Message 구성
        public const Byte BYTE_REQ_READ = 0x52;    // Read Request Mode
        /// <summary>
        /// Byte 3 of a request is BYTE_REQ_READ ('R') for reads and this 'W' for both SetData
        /// writes and the STR save.
        /// </summary>
        public const Byte BYTE_REQ_WRITE = 0x57;   // Write Request Mode

        // SMC Chiller Request Message Length 정의
        public const Byte LENGTH_READ_REQUEST_MSG = 8;
        /// <summary>
        /// A read or save request is STX, two address characters, the mode byte, three command
        /// characters and ETX, 8 bytes in all; a write adds five data characters for 13. AppendBcc
        /// may add one more byte to either.
        /// </summary>
        public const Byte LENGTH_WRITE_REQUEST_MSG = 13;
        public const Byte LENGTH_SAVE_REQUEST_MSG = 8;

        // SMC Chiller Response Message Length 정의
        public const Byte LENGTH_RESPONSE_MSG = 14;

        // SMC Chiller Message Field Length 정의
        public const Byte LENGTH_SLAVE_ADDRESS = 2;
        /// <summary>
        /// Replies are read into a 14-byte buffer, which ValidateBcc and the Extract methods treat
        /// as STX, two address characters, ACK or NAK at byte 3, command at bytes 4 to 6, data from
        /// byte 7, ETX at 12 and BCC at 13.
        /// </summary>
        public const Byte LENGTH_WRITE_ADDRESS = 4;
        public const Byte LENGTH_CMD = 3;
        /// <summary>
        /// In a write request the four integer digits sit at bytes 7 to 10 and the tenths digit at
        /// byte 11, right before ETX at 12.
        /// </summary>
        public const Byte LENGTH_DATA_INTEGER = 4;
        public const Byte LENGTH_DATA_DECIMAL_FRACTION = 1;
        public const Byte LENGTH_DATA = 4;

        /// <summary>
        /// A register frame is ':' (0x3A), twelve hex characters, two LRC characters and CR LF, 17
        /// bytes in all. The builders write those parts at fixed indexes 1, 13 and 15.
        /// </summary>
        public const Byte LENGTH_READ_REGISTER_MSG = 17;
        /// <summary>
        /// This is the size of the buffer that register replies are read into, not a frame length;
        /// ParsingRegisterData reads up to character 54 of it.
        /// </summary>
        public const Byte LENGTH_RESPONSE_REGISTER_MSG = 0xFF;


        #endregion
//----- field //-----

        Config _Config;
        /// <summary>
        /// Kept apart from IsSimul so DoActivate can combine the constructor flag with the config
        /// flag; if either is true, simulation is on for that activation.
        /// </summary>
        readonly Boolean _IsSimulBySetting;
        /// <summary>
        /// Filled by ParsingRegisterData and re-rated by UpdateMonitoringItems. Readers use it
        /// directly or receive its Clone from GetMonitoringItems.
        /// </summary>
        SmcChillerMonitoringItems MonitoringItems;
        /// <summary>
        /// Simulated set point: Init resets it to 10.0, SetTargetTemp overwrites it, and
        /// GetCurrentTemp scatters simulated readings around it.
        /// </summary>
        Double SimulTargetTemp;
        /// <summary>
        /// When true, GetTargetTemp, GetCurrentTemp and UpdateMonitoringItems read over the STX
        /// protocol one command at a time; when false, they use the cached register values.
        /// </summary>
        private bool bIsSimpleCommMode = false;
//----- property //-----


        public int DeviceNo = 0;

//----- method //-----

        /// <summary>
        /// 인스턴스를 초기화 하는 생성자 입니다.
        /// </summary>
        /// <param name="deviceId">장치 id</param>
        /// <param name="isSimul">시뮬레이션 여부</param>
        public SmcChiller(String deviceId, int deviceNo, bool isSimul=false) : base(deviceId, isSimul)
        {
            _IsSimulBySetting = isSimul;    // 생성자 세팅에 의해 Simul Mode로 동작하는 지에 대한 여부
            // The cache exists from construction, so the getters return its initial values until
            // the first successful register read.
            MonitoringItems = new SmcChillerMonitoringItems();
            this.DeviceNo = deviceNo;
        }

        /// <summary>
        /// 장치 Activation 시 호출됩니다.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        protected override int DoActivate(IDeviceConfig config)
        {
            // The cast yields null for any other IDeviceConfig type, and the next line
            // dereferences the result, so config must be a Config.
            _Config = config as Config;
            // Because of the OR, a device built with isSimul true stays simulated even when the
            // config says false.
            IsSimul = _Config.IsSimul || _IsSimulBySetting; // config에 따른 1차 simul flag 검증 ||으로 넣은 이유는 simul 모드가 리비전에 따라 변경되는 현상 방지함.

            // 에뮬레이터 사용 시 포트 여는 동작 없음
            if (IsSimul)
                return Init();

            // Serial 포트 열기
            var ret = Open(_Config.ConnConfig as SerialConnConfig);
            // A non-zero Open result is returned as is, and Init does not run.
            if (ret != 0)
                return ret;

            return Init();
        }

        /// <summary>
        /// 장치 초기화 동작을 수행합니다.
        /// </summary>
        /// <returns></returns>
        int Init()
        {
            // The address is checked even in simulation, so an address outside 1 to 99 fails
            // activation with -1000000 in both modes.
            if (!IsValidSlaveAddress(_Config.SlaveAddress))
                return -1000000;            // invalid argument

            if (IsSimul)
            {
                // 초기화 : 현재 target temp를 default(10도) 값으로...
                SimulTargetTemp = 10.0;
            }

            return 0;
        }

        public bool IsConnected()
        {
            // Only the port state is checked and no frame is exchanged, so an open port counts as
            // connected even if the chiller does not answer.
            if (!IsPortOpen())
            {
                Log.E("SMC Chiller Serial Port is NOT Open!", "IsConnected");
                return false;
            }

            return true;
        }

        public int GetTemperatureStatus(int Channel)
        {
            Double sv;
            Double pv;
            eTemperatureStatus tempStatus;

            // Both values are fetched before either result is checked. The cached and simulated
            // paths always return 0, so -1 can come only from a failed STX read in simple mode.
            int retSv = GetTargetTemp(Channel, out sv);
            int retPv = GetCurrentTemp(Channel, out pv);

            if (retSv == 0 && retPv == 0)
            {
                // Uses the ranges last copied into MonitoringItems by UpdateMonitoringItems rather
                // than those in _Config. Example: sv 20 and pv 27 with ranges 5 and 10 give
                // WARNING_HIGH, which is returned as its integer value.
                tempStatus = ValidateTemp(sv, pv, MonitoringItems.WarningRange, MonitoringItems.ErrorRange);

                return (int)tempStatus;
            }

            return -1;
        }

        public bool GetChillerRunningFlag()
        {
            // Bit 0x0001 of the last status word parsed from the register frame is the run flag.
            // It reflects the most recent UpdateMonitoringItems, not a fresh read.
            bool bChillerRunFlag = (((MonitoringItems.Status & 0x0001) > 0 ? 1 : 0) == 1) ? true : false;
            return bChillerRunFlag;
        }

        private bool IsValidSlaveAddress(int slaveAddress)
        {
            // The address goes into a two-digit field: 1 and 99 are accepted, while 0 and 100 are
            // not.
            return 1 <= slaveAddress && slaveAddress <= 99;
        }

        protected override int DoDeactivate()
        {
            // 에뮬레이터 사용 시 포트 여는 동작 없음
            if (IsSimul)
                return 0;

            return Close();
        }

        public int GetTargetTemp(int Channel, out Double temperature)
        {
            if (IsSimul)
            {
                temperature = SimulTargetTemp;
                return 0;
            }

            // Outside simple mode no frame is sent; the value is whatever ParsingRegisterData last
            // stored, so it is only as fresh as the last UpdateMonitoringItems.
            if (!bIsSimpleCommMode)
            {
                temperature = MonitoringItems.TargetTemp;
                return 0;
            }

            // Simple mode asks the chiller for SV1 over the STX protocol, and any failure leaves
            // temperature at 0.0.
            return ReadDoubleData(CMD_SV1, out temperature);
        }

        public int GetCurrentTemp(int Channel, out Double temperature)
        {
            if (IsSimul)
            {
                var tempRange = 5.0;                                                // +- 5도 사이에서 랜덤하게 온도 발생시키는 것으로 가정
                // NextDouble lies in [0, 1), so the offset lies in [-5, 5). Example: target 10 and
                // a draw of 0.8 give 0.3 × 2 × 5 = 3, so the reading is 13.0.
                var rangeRandomValue = (new Random().NextDouble() - 0.5) * 2 * tempRange;   // +- 5도 사이 값
                temperature = SimulTargetTemp + rangeRandomValue;
                return 0;
            }

            if (!bIsSimpleCommMode)
            {
                // Follows the same cache rule as GetTargetTemp: the current temperature from the
                // last register read, with no I/O.
                temperature = MonitoringItems.CurrentTemp;
                return 0;
            }

            return ReadDoubleData(CMD_PV1, out temperature);
        }


        public int ReadKeyLockSetting(out int settingValue)
        {
            if (IsSimul)
            {
                // In simulation the key lock value is reported as 0 and the port is not touched.
                settingValue = 0;
                return 0;
            }

            return ReadIntData(CMD_LOC, out settingValue);
        }

        /// <summary>
        /// Sends one STX read request for cmd and converts the data field of the reply into a
        /// number. readData is 0.0 on every failure path.
        /// </summary>
        private int ReadDoubleData(String cmd, out Double readData)
        {
            readData = 0.0;

            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "ReadDoubleData");
                return -4000000;     // error: connection error
            }

            int ret;
            // The lock keeps a request and its reply together so no other thread can send a frame
            // in between. Monitor locks are re-entrant, so UpdateMonitoringItems can reach this
            // method through GetCurrentTemp while already holding LockThis.
            lock (this.LockThis)
            {
                // CMD Read Request
                byte[] requestMsg = CreateReadRequestMsg(cmd);
                // If Write fails, nothing is read, readData stays 0.0 and the connection error is
                // returned.
                if (Write(requestMsg))
                {
                    // CMD Read Response
                    byte[] responseMsg = new byte[LENGTH_RESPONSE_MSG];
                    // ReadMessage is given STX and ETX as the frame markers, and a count of zero
                    // or less is treated as no reply.
                    ret = ReadMessage(responseMsg, BYTE_STX, BYTE_ETX);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "ReadDoubleData");
                        return -1000000;    // unknown error
                    }

                    // CMD Read Response Validate
                    ChillerErrorCode ec = ValidateReadResponse(responseMsg, cmd);
                    // Validation checks the command echo, then the BCC, then the ACK byte; for a
                    // NAK reply the ChillerErrorCode is only logged, and the caller receives
                    // -1000000.
                    if (ec != ChillerErrorCode.NoError)
                    {
                        Log.E("ExceptionCode : {0}", ec.ToString());
                        return -1000000;    // unknown error
                    }

                    // Data 추출
                    readData = ExtractDoubleData(responseMsg);
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }

        /// <summary>
        /// Performs the same exchange as ReadDoubleData, but parses the data field as a whole
        /// number.
        /// </summary>
        private int ReadIntData(String cmd, out int readData)
        {
            readData = 0;

            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "ReadIntData");
                return -4000000;     // error: connection error
            }

            int ret;
            lock (this.LockThis)
            {
                // CMD Read Request
                byte[] requestMsg = CreateReadRequestMsg(cmd);
                // As in ReadDoubleData, a failed Write leaves readData at 0 and returns the
                // connection error.
                if (Write(requestMsg))
                {
                    // CMD Read Response
                    byte[] responseMsg = new byte[LENGTH_RESPONSE_MSG];
                    ret = ReadMessage(responseMsg, BYTE_STX, BYTE_ETX);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "ReadIntData");
                        return -1000000;    // unknown error
                    }

                    // CMD Read Response Validate
                    ChillerErrorCode ec = ValidateReadResponse(responseMsg, cmd);
                    if (ec != ChillerErrorCode.NoError)
                    {
                        Log.E("ExceptionCode : {0}", ec.ToString());
                        return -1000000;    // unknown error
                    }

                    // Data 추출
                    readData = ExtractIntData(responseMsg);
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }


        /// <summary>
        /// Builds the 8-byte read frame. Example: address 1 and LOC give STX '0' '1' 'R' 'L' 'O'
        /// 'C' ETX, and AppendBcc then adds the XOR byte when BccEnable is set.
        /// </summary>
        private byte[] CreateReadRequestMsg(String cmd)
        {
            var requestMsg = new byte[LENGTH_READ_REQUEST_MSG];
            // The command letters are ASCII, so each encodes to one byte and a three-letter
            // command fills bytes 4 to 6.
            var cmdBytes = Encoding.Default.GetBytes(cmd);
            var slaveAddressBytes = GetSlaveAddress();
            requestMsg[0] = BYTE_STX;
            Array.Copy(slaveAddressBytes, 0, requestMsg, 1, LENGTH_SLAVE_ADDRESS);
            requestMsg[3] = BYTE_REQ_READ;
            Array.Copy(cmdBytes, 0, requestMsg, 4, LENGTH_CMD);
            // ETX is placed before the BCC is appended, so the BCC also covers STX and ETX.
            requestMsg[requestMsg.Length - 1] = BYTE_ETX;
            requestMsg = AppendBcc(requestMsg);

            return requestMsg;
        }

        public int SetKeyLockSetting(int settingValue)
        {
            // The value is sent as four decimal digits, so it must be between 0 and 9999 to fit
            // the four integer places of the data field.
            return SetData(CMD_LOC, ConvertDataIntToString(settingValue));
        }

        /// <summary>
        /// Sends a write frame and accepts the reply only if its BCC and ACK check out; the command
        /// echo is not compared, because ValidateWriteResponse turns that check off.
        /// </summary>
        private int SetData(String cmd, String writeDataStr)
        {
            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "SetData");
                return -4000000;     // error: connection error
            }

            int ret;
            lock (this.LockThis)
            {
                // CMD Write Request
                byte[] requestMsg = CreateWriteRequestMsg(cmd, writeDataStr);
                if (Write(requestMsg))
                {
                    // CMD Read Response
                    byte[] responseMsg = new byte[LENGTH_RESPONSE_MSG];
                    ret = ReadMessage(responseMsg, BYTE_STX, BYTE_ETX);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "SetData");
                        return -1000000;    // unknown error
                    }

                    // CMD Read Response Validate
                    ChillerErrorCode ec = ValidateWriteResponse(responseMsg, cmd);
                    if (ec != ChillerErrorCode.NoError)
                    {
                        Log.E("ExceptionCode : {0}", ec.ToString());
                        return -1000000;    // unknown error
                    }
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }

        private byte[] CreateWriteRequestMsg(String cmd, String writeData)
        {
            // Write frame: STX, 2 address chars, 'W', 3 command chars, 5 data chars, then ETX at
            // index 12, for 13 bytes before the BCC.
            var requestMsg = new byte[LENGTH_WRITE_REQUEST_MSG];
            var cmdBytes = Encoding.Default.GetBytes(cmd);
            var slaveAddressBytes = GetSlaveAddress();
            var writeDataBytes = Encoding.Default.GetBytes(writeData);
            requestMsg[0] = BYTE_STX;
            Array.Copy(slaveAddressBytes, 0, requestMsg, 1, LENGTH_SLAVE_ADDRESS);
            requestMsg[3] = BYTE_REQ_WRITE;
            Array.Copy(cmdBytes, 0, requestMsg, 4, LENGTH_CMD);
            // The data string must be at least 4 bytes. Array.Copy throws if it is shorter. They are
            // the four integer places; the tenth after them is '0'.
            Array.Copy(writeDataBytes, 0, requestMsg, 4 + LENGTH_CMD, LENGTH_DATA);
            // Index 11 is the tenths digit and is set to '0', so these writes carry whole values
            // only. Example: SetKeyLockSetting(1) sends the data "0001" followed by '0'.
            requestMsg[4 + LENGTH_CMD + LENGTH_DATA_INTEGER] = BYTE_0;
            requestMsg[requestMsg.Length - 1] = BYTE_ETX;
            requestMsg = AppendBcc(requestMsg);

            return requestMsg;
        }

        /// <summary>
        /// Sends STR as an 8-byte 'W' frame with no data and checks the reply the same way SetData
        /// does. In simulation nothing is sent and 0 is returned.
        /// </summary>
        public int SaveData()
        {
            if (IsSimul) return 0;

            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "SaveData");
                return -4000000;     // error: connection error
            }

            int ret;

            lock (this.LockThis)
            {
                // CMD Write Request
                String cmd = CMD_STR;
                byte[] requestMsg = CreateSaveRequestMsg(cmd);
                if (Write(requestMsg))
                {
                    // CMD Read Response
                    byte[] responseMsg = new byte[LENGTH_RESPONSE_MSG];
                    ret = ReadMessage(responseMsg, BYTE_STX, BYTE_ETX);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "SaveData");
                        return -1000000;    // unknown error
                    }

                    // CMD Read Response Validate
                    ChillerErrorCode ec = ValidateWriteResponse(responseMsg, cmd);
                    if (ec != ChillerErrorCode.NoError)
                    {
                        Log.E("ExceptionCode : {0}", ec.ToString());
                        return -1000000;    // unknown error
                    }
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }

        /// <summary>
        /// Uses the same layout as CreateReadRequestMsg except that byte 3 is 'W', so a save
        /// request is a write with no data field.
        /// </summary>
        private byte[] CreateSaveRequestMsg(String cmd)
        {
            var requestMsg = new byte[LENGTH_SAVE_REQUEST_MSG];
            var cmdBytes = Encoding.Default.GetBytes(cmd);
            var slaveAddressBytes = GetSlaveAddress();
            requestMsg[0] = BYTE_STX;
            Array.Copy(slaveAddressBytes, 0, requestMsg, 1, LENGTH_SLAVE_ADDRESS);
            requestMsg[3] = BYTE_REQ_WRITE;
            Array.Copy(cmdBytes, 0, requestMsg, 4, LENGTH_CMD);
            requestMsg[requestMsg.Length - 1] = BYTE_ETX;
            requestMsg = AppendBcc(requestMsg);

            return requestMsg;
        }

        private byte[] GetSlaveAddress()
        {
            // The address is written as two decimal digits, so 7 becomes "07" and fills bytes 1
            // and 2 of every STX frame; Init keeps it within 1 to 99, which that two-byte slot
            // needs.
            return Encoding.Default.GetBytes(ConvertSlaveAddressIntToString(_Config.SlaveAddress));
        }

        /// <summary>
        /// Returns the same array when BccEnable is off. Otherwise it returns a new array one byte
        /// longer, whose last byte is the XOR of all earlier bytes; an 8-byte read request becomes
        /// 9 bytes.
        /// </summary>
        private byte[] AppendBcc(byte[] msg)
        {
            if (!_Config.BccEnable)
                return msg;

            var ret = new byte[msg.Length + 1];
            Array.Copy(msg, ret, msg.Length);
            ret[ret.Length - 1] = CalculateBcc(msg);
            return ret;
        }

        /// <summary>
        /// Returns the XOR of every byte; the cases for length 0 and 1 give 0 and the byte itself,
        /// which match the loop. Example: 0x02, 0x30, 0x31 gives 0x02 ^ 0x30 = 0x32, then 0x32 ^
        /// 0x31 = 0x03.
        /// </summary>
        private static byte CalculateBcc(byte[] msg)
        {
            if (msg.Length == 0)
                return 0x00;

            if (msg.Length == 1)
                return msg[0];

            var val = (byte)(msg[0] ^ msg[1]);
            for (int i = 2; i < msg.Length; i++)
            {
                val ^= msg[i];
            }

            return val;
        }

        private ChillerErrorCode ValidateReadResponse(byte[] msg, String cmd)
        {
            return Validate(msg, cmd, true);
        }

        private ChillerErrorCode ValidateWriteResponse(byte[] msg, String cmd)
        {
            return Validate(msg, cmd, false);
        }

        /// <summary>
        /// The order sets which code is returned: an empty message or wrong command echo gives
        /// Unknown, a bad BCC gives BccError, and only a frame that passes both is judged by its
        /// ACK byte.
        /// </summary>
        private ChillerErrorCode Validate(byte[] msg, String cmd, bool enableCmdCheck)
        {
            // Cmd
            if (msg.Length == 0 || enableCmdCheck && ExtractCmd(msg) != cmd)
                return ChillerErrorCode.Unknown;

            // Bcc
            if (!ValidateBcc(msg))
                return ChillerErrorCode.BccError;

            // Ack
            if (ExtractAck(msg) == BYTE_ACK)
                return ChillerErrorCode.NoError;

            // Error code
            return ExtractErrorCode(msg);
        }

        /// <summary>
        /// The buffer minus its last byte must start with STX and end with ETX at index 12, and the
        /// XOR of those 13 bytes must equal byte 13. With BccEnable off nothing is checked, not
        /// even the STX and ETX positions.
        /// </summary>
        private bool ValidateBcc(byte[] msg)
        {
            if (!_Config.BccEnable)
                return true;

            var bccTargetMsg = new byte[msg.Length - 1];
            Array.Copy(msg, 0, bccTargetMsg, 0, bccTargetMsg.Length);

            if (bccTargetMsg[0] != BYTE_STX || bccTargetMsg[bccTargetMsg.Length - 1] != BYTE_ETX)
                return false;

            return CalculateBcc(bccTargetMsg) == ExtractBcc(msg);
        }

        private byte ExtractAck(byte[] msg)
        {
            // Byte 3 comes right after STX and the two address characters.
            return msg[3];
        }

        private ChillerErrorCode ExtractErrorCode(byte[] msg)
        {
            // In a rejected reply byte 4 holds an ASCII digit, and subtracting '0' turns '3' into
            // 3 before the cast to ChillerErrorCode.
            return (ChillerErrorCode)(msg[4] - BYTE_0);
        }

        private String ExtractCmd(byte[] msg)
        {
            // ASCII bytes map one to one onto characters, so string index 4 is byte 4 and the
            // command spans bytes 4 to 6.
            var msgString = Encoding.Default.GetString((byte[])msg);
            return msgString.Substring(4, LENGTH_CMD);
        }

        private Double ExtractDoubleData(byte[] msg)
        {
            var msgString = Encoding.Default.GetString((byte[])msg);
            // The data field starts at character 7, right after the echoed command.
            var dataString = msgString.Substring(7, LENGTH_DATA);
            return ConvertDataStringToDouble(dataString);
        }

        private Int32 ExtractIntData(byte[] msg)
        {
            var msgString = Encoding.Default.GetString((byte[])msg);
            var dataString = msgString.Substring(7, LENGTH_DATA);
            return ConvertDataStringToInt(dataString);
        }

        private byte ExtractBcc(byte[] msg)
        {
            return msg[msg.Length - 1];
        }

        /// <summary>
        /// ex) 00 -> 0
        /// </summary>
        /// <param name="addressStr"></param>
        /// <returns></returns>
        private static Int32 ConvertSlaveAddressStringToInt(String addressStr)
        {
            return Convert.ToInt32(addressStr);
        }

        /// <summary>
        /// ex) 0 -> 00
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private static String ConvertSlaveAddressIntToString(Int32 address)
        {
            // The "00" format pads to two digits: 5 gives "05" and 42 gives "42".
            return string.Format("{0:00}", address);
        }

        /// <summary>
        /// Needs at least five characters: four integer digits followed by one tenths digit.
        /// Example: "00205" gives 20 + 5 × 0.1 = 20.5.
        /// </summary>
        private static Double ConvertDataStringToDouble(String valueStr)
        {
            var intValueStr = valueStr.Substring(0, 4);
            var decimalFractionValueStr = valueStr.Substring(4, 1);
            return Convert.ToDouble(intValueStr) + Convert.ToDouble(decimalFractionValueStr) * 0.1;
        }

        private static String ConvertDataDoubleToString(Double value)
        {
            // Scales to tenths and pads to four digits, and the format rounds away the rest: 20.5
            // gives "0205", and 20.56 gives 205.6 and then "0206".
            return string.Format("{0:0000}", value * 10);
        }

        private static Int32 ConvertDataStringToInt(String valueStr)
        {
            // Leading zeros in the field are accepted, so "0012" gives 12.
            return Convert.ToInt32(valueStr);
        }

        private static String ConvertDataIntToString(Int32 value)
        {
            // Pads to four digits, so 7 gives "0007". A value over 9999 gives five digits, and
            // CreateWriteRequestMsg copies only the first four.
            return string.Format("{0:0000}", value);
        }

        /// <summary>
        /// The whole refresh, ReadRegister included, runs under LockThis, so GetMonitoringItems
        /// never clones a half-updated cache. ReadRegister takes the same lock again, which Monitor
        /// allows.
        /// </summary>
        public int UpdateMonitoringItems()
        {
            lock (LockThis)
            {
                // In simple mode, temperatures are read one command at a time. Otherwise a single
                // register frame refreshes all the cached items. Either way the status is then
                // re-rated using the current config ranges.
                if (bIsSimpleCommMode)
                {
                    Double cTemp;
                    if (GetCurrentTemp(1, out cTemp) == 0)
                    {
                    }
                }
                else
                {
                    // The result of ReadRegister is not checked, so after a failed read the status
                    // below is re-rated from the values cached earlier.
                    ReadRegister();
                }

                //update warning/error range
                MonitoringItems.WarningRange = _Config.WarningRange;
                MonitoringItems.ErrorRange = _Config.ErrorRange;

                // Example: a cached target of 20.0 and current of 26.0 with ranges 5 and 10 give
                // WARNING_HIGH.
                MonitoringItems.TempStatus = ValidateTemp(MonitoringItems.TargetTemp, MonitoringItems.CurrentTemp, MonitoringItems.WarningRange, MonitoringItems.ErrorRange);

                // Returns 1 after the register path and 0 after the simple path, whatever the
                // reads returned.
                return bIsSimpleCommMode ? 0 : 1;
            }
        }

        /// <summary>
        /// Both limits are inclusive, and the sign only chooses Low or High. With target 20,
        /// warning 5 and error 10: 25 is OK, 26 is WARNING_HIGH, 12 is WARNING_LOW, and 31 is
        /// ERROR_HIGH.
        /// </summary>
        private static eTemperatureStatus ValidateTemp(Double targetTemp, Double currentTemp, double warningRange, double errorRange)
        {
            double temperatureDifference = currentTemp - targetTemp;

            if (Math.Abs(temperatureDifference) <= warningRange)
                return eTemperatureStatus.OK;

            if (Math.Abs(temperatureDifference) <= errorRange)
                return (temperatureDifference < 0.0) ? eTemperatureStatus.WARNING_LOW : eTemperatureStatus.WARNING_HIGH;
            else
                return (temperatureDifference < 0.0) ? eTemperatureStatus.ERROR_LOW : eTemperatureStatus.ERROR_HIGH;
        }

        public IMonitoringItems GetMonitoringItems()
        {
            // Clone runs under the lock, so the returned object is taken between refreshes.
            lock (LockThis)
                return MonitoringItems.Clone() as IMonitoringItems;
        }

        /// <summary>
        /// Builds the register read frame: function 03, 12 registers (000C) starting at 0000. For
        /// address 1 the bytes 01 03 00 00 00 0C sum to 0x10, giving LRC 0xF0, so the frame is ':'
        /// "01030000000C" "F0" CR LF. The LRC covers the decoded bytes, not the ASCII characters.
        /// </summary>
        private byte[] CreateReadRegisterMsg()
        {
            var requestMsg = new byte[LENGTH_READ_REGISTER_MSG];
            var splitStr = ConvertSlaveAddressIntToString(_Config.SlaveAddress) + "030000000C";

            var requestByteMsg = HexStringToByteArray(splitStr);
            var splitByte = Encoding.Default.GetBytes(splitStr);
            var bccData = CalculateLRC(requestByteMsg);
            requestMsg[0] = 0x3A;
            // splitStr must be exactly 12 characters to fill indexes 1 to 12, ahead of the LRC at
            // 13 and 14.
            Array.Copy(splitByte, 0, requestMsg, 1, splitByte.Length);
            Array.Copy(bccData, 0, requestMsg, 13, bccData.Length);
            requestMsg[15] = 0x0D;
            requestMsg[16] = 0x0A;

            return requestMsg;
        }

        /// <summary>
        /// Fills the same 17-byte layout as CreateReadRegisterMsg, but every byte after the address
        /// is fixed, including indexes 13 and 14, where CreateReadRegisterMsg writes the computed
        /// LRC.
        /// </summary>
        private byte[] CreateReadRegisterMsg2()
        {
            var requestMsg = new byte[LENGTH_READ_REGISTER_MSG];          

            var slaveAddressBytes = GetSlaveAddress();
            requestMsg[0] = 0x3A;
            Array.Copy(slaveAddressBytes, 0, requestMsg, 1, 2);
            requestMsg[3] = 0x30;
            requestMsg[4] = 0x33;
            requestMsg[5] = 0x30;
            requestMsg[6] = 0x30;
            requestMsg[7] = 0x30;
            requestMsg[8] = 0x42;
            requestMsg[9] = 0x30;
            requestMsg[10] = 0x30;
            requestMsg[11] = 0x30;
            requestMsg[12] = 0x30;
            requestMsg[13] = 0x46;
            requestMsg[14] = 0x31;
            requestMsg[15] = 0x0D;
            requestMsg[16] = 0x0A;

            return requestMsg;
        }

        private bool ParsingRegisterData(byte[] responseMsg)
        {
            // Characters 3..4 of the reply must read "03" and 5..6 must read "18" (24 bytes, the 12
            // registers asked for) in ASCII, or nothing is parsed and the cache keeps its old values.
            if (responseMsg[3] != 0x30 || responseMsg[4] != 0x33)
                return false;

            if (responseMsg[5] != 0x31 || responseMsg[6] != 0x38)
                return false;

            string msgString = Encoding.Default.GetString(responseMsg);


            // Each register is four hex characters starting at index 7, so register k sits at 7 +
            // 4k: 0 is the current temperature, 4 the status word, 5 to 8 the alarm words and 11
            // the target temperature.
            string getMsg = msgString.Substring(7, 4);
            // Words are parsed as unsigned hex and scaled by 0.1, so "00C8" is 200, or 20.0
            // degrees, and the range 0000 to FFFF maps to 0.0 to 6553.5.
            Int32 currentTempInt = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            MonitoringItems.CurrentTemp = currentTempInt / 10.0;
            getMsg = msgString.Substring(11, 4);

            getMsg = msgString.Substring(15, 4);
            Int32 warningTempInt = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            getMsg = msgString.Substring(19, 4);

            getMsg = msgString.Substring(23, 4);
            Int32 statusInt = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            // The status word is stored whole, and GetChillerRunningFlag tests its lowest bit.
            MonitoringItems.Status = statusInt;
            getMsg = msgString.Substring(27, 4);
            Int32 alarmSt1 = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            MonitoringItems.AlamSt1 = alarmSt1;
            getMsg = msgString.Substring(31, 4);
            Int32 alarmSt2 = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            MonitoringItems.AlamSt2 = alarmSt2;
            getMsg = msgString.Substring(35, 4);
            Int32 alarmSt3 = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            MonitoringItems.AlamSt3 = alarmSt3;
            getMsg = msgString.Substring(39, 4);
            Int32 alarmSt4 = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
            MonitoringItems.AlamSt4 = alarmSt4;
            getMsg = msgString.Substring(43, 4);
            getMsg = msgString.Substring(47, 4);
            getMsg = msgString.Substring(51, 4);
            Int32 targetTempInt = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);
             MonitoringItems.TargetTemp = targetTempInt / 10.0;


            return true;
        }

        /// <summary>
        /// Checks only the function echo "03", then reads the first register word at characters 7
        /// to 10 and tests bit RequestAddress. Example: word "0005" with RequestAddress 2 gives 5
        /// &amp; 4 = 4, so the result is true.
        /// </summary>
        private bool ParsingAllRequestData(byte[] responseMsg, int RequestAddress)
        {
            if (responseMsg[3] != 0x30 || responseMsg[4] != 0x33)
                return false;

            string msgString = Encoding.Default.GetString(responseMsg);
            string getMsg = msgString.Substring(7, 4);
            Int32 currentTempInt = Int32.Parse(getMsg, System.Globalization.NumberStyles.HexNumber);

            bool bOperationRun = (((currentTempInt & (0x1 << RequestAddress)) > 0 ? 1 : 0) == 1) ? true : false;

            return bOperationRun;
        }

        /// <summary>
        /// Sends the 12-register read, reads the reply using ':' and LF as frame markers, and
        /// parses it into MonitoringItems. In simulation it returns 0 and leaves the cache
        /// unchanged.
        /// </summary>
        private int ReadRegister()
        {
            // 에뮬레이터 사용 시 포트 여는 동작 없음
            if (IsSimul)
                return 0;

            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "ReadRegister");
                return -4000000;     // error: connection error
            }

            int ret;

            lock (this.LockThis)
            {

                //우선 읽어오기
                // CMD Write Request
                byte[] requestMsg = CreateReadRegisterMsg();
                String strm = System.Text.Encoding.ASCII.GetString(requestMsg);
                if (Write(requestMsg))
                {
                    // CMD Read Response

                    byte[] responseMsg = new byte[LENGTH_RESPONSE_REGISTER_MSG];
                    // ParsingRegisterData looks only at the first 55 characters of this 255-byte
                    // buffer.
                    ret = ReadMessage(responseMsg, 0x3A, 0x0A);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "ReadRegister");
                        return -1000000;    // unknown error
                    }

                    String strr = System.Text.Encoding.ASCII.GetString(responseMsg);

                    // Data 추출
                    if (ParsingRegisterData(responseMsg) == false)
                        return -1000000;
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }

        /// <summary>
        /// Reuses CreateWriteRegisterMsg to send a read: GetAllRequestStatus passes "03" as the
        /// function, "000C" as the register and "0001" as the count. A port, write or read failure
        /// returns false, which callers cannot tell apart from a clear bit.
        /// </summary>
        private bool ReadAllRequestStatus(string strReg, string strValue, string strFunc, string bitValue)
        {
            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "ReadAllRequestStatus");
                return false;     // error: connection error
            }

            int ret;

            lock (this.LockThis)
            {

                //우선 읽어오기
                // CMD Write Request
                byte[] requestMsg = CreateWriteRegisterMsg(strReg, strValue, strFunc);
                if (Write(requestMsg))
                {
                    // CMD Read Response

                    byte[] responseMsg = new byte[LENGTH_RESPONSE_REGISTER_MSG];
                    ret = ReadMessage(responseMsg, 0x3A, 0x0A);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "ReadAllRequestStatus");
                        return false;    // unknown error
                    }                    

                    // bitValue must be decimal text, since Convert.ToInt32 throws on anything
                    // else; C# takes the shift count modulo 32.
                    return ParsingAllRequestData(responseMsg, Convert.ToInt32(bitValue));
                }
            }

            return false;
        }


        /// <summary>
        /// Writes iValue to register 000C with function 06. Example: 1 gives "0001", so for address
        /// 1 the frame text is "01" "06" "000C" "0001" with LRC 0xEC, because the bytes sum to
        /// 0x14.
        /// </summary>
        public int SetAllRequest(int iValue)
        {
            if (IsSimul)
                return 0;

            string strReg = "06";
            // iValue must be between 0 and 65535 so that X4 yields the four digits the frame slot
            // holds.
            string strValue = iValue.ToString("X4");
            string strFunc = "000C";

             return WriteRegister(strReg, strValue, strFunc);          
        }

        public bool GetAllRequestStatus(string bitValue)
        {
            if (IsSimul)
                return false;

            string strReg = "03";
            string strValue = "0001";
            string strFunc = "000C";

            return ReadAllRequestStatus(strReg, strValue, strFunc, bitValue);
        }

        public int SetRunStart(bool bStart)
        {
            // start : all request 1 , stop : all request 0     
            if (IsSimul)
                return 0;

            // The result of SetAllRequest is passed on, so a failed write is not taken as a start
            // or stop.
            if (bStart) return SetAllRequest(1);
            else return SetAllRequest(0);
        }

        /// <summary>
        /// Writes 2 to the same register that SetRunStart sets to 1 or 0.
        /// </summary>
        public int RequestTest()
        {
            // start : all request 1 , stop : all request 0     
            if (IsSimul)
                return 0;

            return SetAllRequest(2);
        }

        /// <summary>
        /// Sends the value in tenths to register 000B with function 06; the cached TargetTemp
        /// changes only on the next register read. Example: 18.5 gives 185, or "00B9", so for
        /// address 1 the frame text is "01" "06" "000B" "00B9" with LRC 0x35, because the bytes sum
        /// to 0xCB.
        /// </summary>
        public int SetTargetTemp(double value)
        {
            if (IsSimul)
            {
                SimulTargetTemp = value;
                return 0;
            }

            // The cast truncates toward zero, so 18.56 becomes 185. value × 10 must stay between 0
            // and 65535 to give four hex digits.
            int iValue = (int)(value * 10.0); // 정수 표시

            String strReg = "06";
            string strValue = iValue.ToString("X4");
            string strFunc = "000B";

            Log.I(string.Format("칠러 온도 설정 >> {0}", iValue), "SetTargetTemp");
            return WriteRegister(strReg, strValue, strFunc);          
        }

        /// <summary>
        /// The locals are passed in shifted positions: "06" becomes Reg, the hex value becomes
        /// value and strReg becomes Func, so the frame text is address, "06", channel register,
        /// value. CH1 maps to register 0040 and CH2 to 0041, and any other text leaves strReg
        /// empty.
        /// </summary>
        public int SetTargetTemp(string Channel, double value)
        {
            if (IsSimul)
            {
                SimulTargetTemp = value;
                return 0;
            }

            String strReg = "";
            int iValue = (int)(value * 10.0); // 정수 표시
            string strValue = "06";
            string strFunc = iValue.ToString("X4");

            if (Channel == "CH1")
            {
                strReg = "0040";//(0x0040)
            }
            if (Channel == "CH2")
            {
                strReg = "0041";//(0x0041)
            }

            return WriteRegister(strValue, strFunc, strReg);
        }


        /// <summary>
        /// Success means only that ReadMessage returned a positive count for a reply delimited by
        /// ':' and LF; the reply's contents are not examined.
        /// </summary>
        int WriteRegister(string Reg, string value, string Func)
        {
            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "WriteRegister");
                return -4000000;     // error: connection error
            }

            int ret;

            lock (this.LockThis)
            {

                //우선 읽어오기
                // CMD Write Request
                byte[] requestMsg = CreateWriteRegisterMsg(Reg, value, Func);
                if (Write(requestMsg))
                {
                    // CMD Read Response

                    byte[] responseMsg = new byte[LENGTH_RESPONSE_REGISTER_MSG];
                    ret = ReadMessage(responseMsg, 0x3A, 0x0A);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "WriteRegister");
                        return -1000000;    // unknown error
                    }
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }

        /// <summary>
        /// Performs the same exchange as WriteRegister, but the frame is built as a string and sent
        /// through the string overload of Write.
        /// </summary>
        int WriteRegisterTest(string Reg, string value, string Func)
        {

            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "WriteRegisterTest");
                return -4000000;     // error: connection error
            }

            int ret;

            lock (this.LockThis)
            {

                //우선 읽어오기
                // CMD Write Request
                string requestMsg = CreateWriteRegisterMsgTest(Reg, value, Func);
                if (Write(requestMsg))
                {
                    // CMD Read Response

                    byte[] responseMsg = new byte[LENGTH_RESPONSE_REGISTER_MSG];
                    ret = ReadMessage(responseMsg, 0x3A, 0x0A);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "WriteRegisterTest");
                        return -1000000;    // unknown error
                    }
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }




        /// <summary>
        /// Works like WriteRegister, but the reply must also pass ParsingRegisterData, which
        /// accepts only function "03" with byte count "18" and then overwrites the cached
        /// monitoring values.
        /// </summary>
        int WriteRequestRegister(string Reg, string value, string Func)
        {
            if (!IsPortOpen())
            {
                Log.E("Serial Port is NOT Open!", "WriteRequestRegister");
                return -4000000;     // error: connection error
            }

            int ret;

            lock (this.LockThis)
            {

                //우선 읽어오기
                // CMD Write Request
                byte[] requestMsg = CreateWriteRegisterMsg(Reg, value, Func);
                if (Write(requestMsg))
                {
                    // CMD Read Response

                    byte[] responseMsg = new byte[LENGTH_RESPONSE_REGISTER_MSG];
                    ret = ReadMessage(responseMsg, 0x3A, 0x0A);
                    if (ret <= 0)
                    {
                        Log.E("ReadError", "WriteRequestRegister");
                        return -1000000;    // unknown error
                    }

                    // Data 추출
                    if (ParsingRegisterData(responseMsg) == false)
                        return -1000000;
                }
                else
                    return -4000000;     // error: connection error
            }

            return 0;
        }


        /// <summary>
        /// Joins the address, Reg, Func and value into the 12 hex characters of a register frame,
        /// then adds the LRC of their decoded bytes and CR LF. The parts must be 2, 2, 4 and 4
        /// characters to land in the fixed slots.
        /// </summary>
        byte[] CreateWriteRegisterMsg(string Reg, string value, string Func)
        {
            //01 06 005C 0012 (18도) checksum 11
            //01 06 005E 00C8 (200으로 설정 쓰기시 사용*10) checksum 61         
            string splitStr = ConvertSlaveAddressIntToString(_Config.SlaveAddress) + Reg + Func + value;
          
            var requestMsg = new byte[LENGTH_READ_REGISTER_MSG];

            var requestByteMsg = HexStringToByteArray(splitStr);
            var splitByte = Encoding.Default.GetBytes(splitStr);
            var bccData = CalculateLRC(requestByteMsg);
            requestMsg[0] = 0x3A;
            // With exactly 12 characters the copy fills indexes 1 to 12, which leaves 13 to 16 for
            // the LRC and CR LF.
            Array.Copy(splitByte, 0, requestMsg, 1, splitByte.Length);
            Array.Copy(bccData, 0, requestMsg, 13, bccData.Length);
            requestMsg[15] = 0x0D;
            requestMsg[16] = 0x0A;

            String output = Encoding.Default.GetString(requestMsg);
            return requestMsg;
        }

        /// <summary>
        /// Builds the same frame text as CreateWriteRegisterMsg with "06" fixed as the function,
        /// and returns it as a string decoded with Encoding.Default.
        /// </summary>
        string CreateWriteRegisterMsgTest(string Reg, string value, string Func)
        {
            //01 06 005C 0012 (18도) checksum 11
            //01 06 005E 00C8 (200으로 설정 쓰기시 사용*10) checksum 61         
            string splitStr = ConvertSlaveAddressIntToString(_Config.SlaveAddress) + "06" + Func + value;

            var requestMsg = new byte[LENGTH_READ_REGISTER_MSG];

            var requestByteMsg = HexStringToByteArray(splitStr);
            var splitByte = Encoding.Default.GetBytes(splitStr);
            var bccData = CalculateLRC(requestByteMsg);
            requestMsg[0] = 0x3A;
            Array.Copy(splitByte, 0, requestMsg, 1, splitByte.Length);
            Array.Copy(bccData, 0, requestMsg, 13, bccData.Length);
            requestMsg[15] = 0x0D;
            requestMsg[16] = 0x0A;

            String output = Encoding.Default.GetString(requestMsg);
            return output;
        }

        /// <summary>
        /// Sums the bytes, keeps the low byte and takes its two's complement, so the sum plus the
        /// LRC is 0 modulo 256. The result comes back as two uppercase hex ASCII characters: a sum
        /// of 0x10 gives 0xF0, sent as 'F' '0', and a low byte of 0 gives "00".
        /// </summary>
        byte[] CalculateLRC(byte[] bytes)
        {
            int sum = 0;
            foreach (byte b in bytes)
            {
                sum += b;
            }
            byte lowByte = (byte)(sum & 0xFF);
            // ~ works on the byte promoted to int, so & 0xFF trims the result back to a byte:
            // ~0x10 + 1 is -16, and -16 & 0xFF is 0xF0.
            byte lrc = (byte)(((~lowByte) + 1) & 0xFF);
            string lrcHexString = lrc.ToString("X2");
            return new byte[] { (byte)lrcHexString[0], (byte)lrcHexString[1] };
        }

        /// <summary>
        /// Decodes each pair of hex characters into one byte, so "010C" gives 0x01, 0x0C. The
        /// length must be even; with an odd length the last Substring(i, 2) throws.
        /// </summary>
        private byte[] HexStringToByteArray(string hex)
        {
            int len = hex.Length;
            byte[] data = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                data[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return data;
        }

        #region //----- class //-----


        /// <summary>
        /// SMC Chiller Config 정보를 담는 클래스 입니다.
        /// </summary>
        public class Config : IDeviceConfig
        {
//----- property //-----


            public IConnConfig ConnConfig { get; set; }

            [DisplayName("Simulation Mode (this device)")]
            public bool IsSimul { get; set; } = false;

            [Category("Alarm")]
            public Double TargetTemp{ get; set; } = 20.0;


            /// <summary>
            /// Copied into MonitoringItems by UpdateMonitoringItems and used as an inclusive limit
            /// by ValidateTemp. If ErrorRange is not above WarningRange, no WARNING status can
            /// occur.
            /// </summary>
            public Double WarningRange { get; set; } = 5.0;


            public Double ErrorRange { get; set; } = 10.0;

            /// <summary>
            /// Init checks that it lies between 1 and 99, and every frame carries it as two decimal
            /// digits.
            /// </summary>
            [Category("Communication")]
            public Int32 SlaveAddress { get; set; } = 1;


            /// <summary>
            /// Affects only the STX command protocol, through AppendBcc and ValidateBcc; register
            /// frames always carry an LRC.
            /// </summary>
            public Boolean BccEnable { get; set; } = true;

//----- method //-----

            /// <summary>
            /// 인스턴스를 초기화 하는 생성자 입니다.
            /// </summary>
            public Config()
            {
                // The defaults are 9600 baud, even parity, 7 data bits and one stop bit.
                // DoActivate passes this object to Open unless simulation is on.
                ConnConfig = new SerialConnConfig()
                {
                    BaudRate = 9600,
                    Parity = Parity.Even,
                    StopBits = StopBits.One,
                    DataBits = 7
                };
            }

            public static Config CreateDefault()
            {
                return new Config();
            }
        }

        #endregion
    }
}
