// Stand-in for the host framework's serial devices (namespace Aurora.Api.Devices), which is not to
// be had. Mono's SerialPort cannot open a pseudo-terminal, so this one carries the port's bytes over
// TCP, as a serial device server would: PortName is "host:port" of a device stand-in.
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;

namespace Aurora.Api.Devices
{
    public class SerialConnConfig : IConnConfig
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public int DataBits { get; set; }
    }

    public abstract class SerialPortDevice
    {
        const int READ_TIMEOUT_MS = 1000;

        TcpClient _Client;
        NetworkStream _Stream;

        public string DeviceId { get; }
        public bool IsActivated { get; private set; }
        public bool IsSimul { get; protected set; }
        public object LockThis { get; } = new object();

        protected SerialPortDevice(string deviceId, bool isSimul)
        {
            DeviceId = deviceId;
            IsSimul = isSimul;
        }

        protected abstract int DoActivate(IDeviceConfig config);
        protected abstract int DoDeactivate();

        public int Activate(IDeviceConfig config)
        {
            int ret = DoActivate(config);
            IsActivated = ret == 0;
            return ret;
        }

        public int Deactivate()
        {
            IsActivated = false;
            return DoDeactivate();
        }

        /// <summary>
        /// Gives 0, -1 for a port name that is not "host:port", or -2 when nothing answers there.
        /// </summary>
        protected int Open(SerialConnConfig config)
        {
            var parts = (config.PortName ?? "").Split(':');
            if (parts.Length != 2 || !int.TryParse(parts[1], out int port))
                return -1;
            try
            {
                _Client = new TcpClient(parts[0], port) { NoDelay = true };
                _Stream = _Client.GetStream();
                _Stream.ReadTimeout = READ_TIMEOUT_MS;
                return 0;
            }
            catch (SocketException)
            {
                return -2;
            }
        }

        protected int Close()
        {
            _Client?.Close();
            _Client = null;
            _Stream = null;
            return 0;
        }

        public bool IsPortOpen()
        {
            return _Stream != null;
        }

        protected bool Write(byte[] data)
        {
            return Write(data, 0);
        }

        protected bool Write(byte[] data, int offset)
        {
            try
            {
                _Stream.Write(data, offset, data.Length - offset);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        protected bool Write(string data)
        {
            return Write(Encoding.Default.GetBytes(data));
        }

        /// <summary>
        /// Skips bytes until start and stores from there through end; where the buffer still has
        /// room, it also keeps the bytes that came right behind end in the same reply (a BCC). Gives
        /// the count stored, or 0 when a byte is awaited for about a second.
        /// </summary>
        protected int ReadMessage(byte[] buffer, byte start, byte end)
        {
            try
            {
                int b;
                while ((b = _Stream.ReadByte()) != start)
                {
                    if (b < 0)
                        return 0;
                }

                int count = 0;
                buffer[count++] = start;
                while (count < buffer.Length && b != end)
                {
                    if ((b = _Stream.ReadByte()) < 0)
                        return 0;
                    buffer[count++] = (byte)b;
                }

                while (count < buffer.Length && _Stream.DataAvailable)
                    buffer[count++] = (byte)_Stream.ReadByte();
                return count;
            }
            catch (IOException)
            {
                return 0;
            }
        }
    }
}
