// Stand-in chiller that answers on a TCP port (a device is not rebuilt): it keeps what
// DongShinChiller's set frames carry and answers its queries, all in memory.
using System.IO;
using System.Text;

namespace ChillerDevice
{
    public class DongShinChillerDevice : DeviceServer
    {
        const byte STX = 0x02, CR = 0x0D;

        /// <summary>
        /// The data characters that answer a query, by item code: 1 cooling status ("1" off, "-1"
        /// on), 2 target, 3 and 4 low limits, 5 and 6 high limits, 7 current temperature (each a
        /// sign and "00.0"), 8 error code (negative while there is none).
        /// </summary>
        public string[] Items { get; } = { "", "1", "+00.0", "+00.0", "+00.0", "+00.0", "+00.0", "+00.0", "-1" };

        public DongShinChillerDevice(int port) : base(port)
        {
        }

        /// <summary>
        /// STX, two command letters, a length digit, that many data characters, CR. "11" sets the
        /// cooling ('1' on, '0' off) and "12" to "16" the values of items 2 to 6; neither gets a
        /// reply. "01" asks for the item whose code is the data digit and gets STX, "01", a length
        /// digit, the item's characters, CR.
        /// </summary>
        protected override byte[] Answer(Stream stream, byte first)
        {
            var frame = first == STX ? ReadThrough(stream, first, CR) : null;
            if (frame == null || frame.Count < 6)
                return null;

            var text = Encoding.ASCII.GetString(frame.ToArray());
            var data = text.Substring(4, text.Length - 5);
            string cmd = text.Substring(1, 2);
            if (cmd == "01")
            {
                var item = Items[data[0] - '0'];
                return Encoding.ASCII.GetBytes(string.Format("\x02" + "01{0}{1}\r", item.Length, item));
            }
            if (cmd == "11")
                Items[1] = data == "1" ? "-1" : "1";
            else if (cmd[0] == '1' && cmd[1] >= '2' && cmd[1] <= '6')
                Items[cmd[1] - '0'] = data;
            return null;
        }
    }
}
