// Stand-in chiller that answers on a TCP port (a device is not rebuilt): it answers SmcChiller's
// MODBUS ASCII frames from a register map kept in memory, and its simple STX/ETX protocol for the
// key lock and the save to ROM.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ChillerDevice
{
    public class SmcChillerDevice : DeviceServer
    {
        public const int REG_DISCHARGE_TEMP = 0x0000;   // 0.1 degree a digit
        public const int REG_STATUS = 0x0004;           // bit 0 run
        public const int REG_ALARM1 = 0x0005;           // alarm flags 1 to 4 at 0x0005 to 0x0008
        public const int REG_SET_TEMP = 0x000B;         // 0.1 degree a digit
        public const int REG_RUN = 0x000C;              // 1 run, 0 stop
        public const int REG_CH1_SET_TEMP = 0x0040;
        public const int REG_CH2_SET_TEMP = 0x0041;

        const byte STX = 0x02, ETX = 0x03, NAK = 0x15, LF = 0x0A;

        public int SlaveAddress { get; }
        public int[] Registers { get; } = new int[0x100];
        public int KeyLock { get; set; }
        public int SaveCount { get; private set; }

        public SmcChillerDevice(int port, int slaveAddress = 1) : base(port)
        {
            SlaveAddress = slaveAddress;
        }

        protected override byte[] Answer(Stream stream, byte first)
        {
            if (first == ':')
            {
                var frame = ReadThrough(stream, first, LF);
                return frame == null ? null : AnswerRegisters(Encoding.ASCII.GetString(frame.ToArray()));
            }
            if (first == STX)
            {
                var frame = ReadThrough(stream, first, ETX);
                int bcc = stream.ReadByte();
                return frame == null || bcc < 0 ? null : AnswerSimple(frame.ToArray(), (byte)bcc);
            }
            return null;
        }

        /// <summary>
        /// ':' address function data LRC CR LF, all in hex characters. Function 03 reads N registers
        /// from a start address, function 06 writes one and is echoed. A frame for another address,
        /// or with a wrong LRC, gets no answer.
        /// </summary>
        byte[] AnswerRegisters(string frame)
        {
            var hex = frame.Substring(1, frame.Length - 3);
            var bytes = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
            if (bytes.Length < 7 || bytes.Sum(b => b) % 256 != 0 || bytes[0] != SlaveAddress)
                return null;

            int address = bytes[2] << 8 | bytes[3];
            int value = bytes[4] << 8 | bytes[5];
            if (bytes[1] == 0x03)
            {
                var reply = new StringBuilder().AppendFormat("{0:X2}03{1:X2}", SlaveAddress, value * 2);
                for (int i = 0; i < value; i++)
                    reply.AppendFormat("{0:X4}", Registers[address + i]);
                return ModbusFrame(reply.ToString());
            }
            if (bytes[1] == 0x06)
            {
                Registers[address] = value;
                if (address == REG_RUN)
                    Registers[REG_STATUS] = Registers[REG_STATUS] & ~1 | value & 1;
                return Encoding.ASCII.GetBytes(frame);
            }
            return null;
        }

        static byte[] ModbusFrame(string hex)
        {
            int sum = 0;
            for (int i = 0; i < hex.Length; i += 2)
                sum += Convert.ToByte(hex.Substring(i, 2), 16);
            return Encoding.ASCII.GetBytes(string.Format(":{0}{1:X2}\r\n", hex, -sum & 0xFF));
        }

        /// <summary>
        /// STX, address, 'R' or 'W', three command letters, on a write five data characters (four
        /// integer digits and a tenth), ETX, BCC. The reply is STX, address, ACK, command, five data
        /// characters as on a write, ETX, BCC; a refusal puts NAK and the error digit at positions 3
        /// and 4. The key lock is 0 or 1, with a tenth of 0.
        /// </summary>
        byte[] AnswerSimple(byte[] frame, byte bcc)
        {
            var text = Encoding.ASCII.GetString(frame);
            if (frame.Length < 8 || int.Parse(text.Substring(1, 2)) != SlaveAddress)
                return null;

            string cmd = text.Substring(4, 3);
            char error = '0';
            if (Bcc(frame) != bcc)
                error = '5';                            // BccError
            else if (text[3] == 'W' && cmd == "LOC" && frame.Length == 13)
            {
                int value = int.Parse(text.Substring(7, 4));
                if ((value == 0 || value == 1) && text[11] == '0')
                    KeyLock = value;
                else
                    error = '1';                        // OutOfSetRange
            }
            else if (text[3] == 'W' && cmd == "STR")
                SaveCount++;
            else if (text[3] != 'R' || cmd != "LOC")
                error = '3';                            // AbnormalCode

            var reply = Encoding.ASCII.GetBytes(string.Format("\x02{0}\x06{1}{2:0000}0\x03 ", text.Substring(1, 2), cmd, KeyLock));
            if (error != '0')
            {
                reply[3] = NAK;
                reply[4] = (byte)error;
            }
            reply[reply.Length - 1] = Bcc(reply.Take(reply.Length - 1).ToArray());
            return reply;
        }

        static byte Bcc(byte[] bytes)
        {
            return bytes.Aggregate((byte)0, (bcc, b) => (byte)(bcc ^ b));
        }
    }
}
