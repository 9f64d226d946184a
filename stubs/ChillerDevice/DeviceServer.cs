// Stand-in chiller that answers on a TCP port, where the real one sits on a serial line: a device
// is not rebuilt, this one keeps its state in memory and answers the frames that the drivers send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ChillerDevice
{
    public abstract class DeviceServer : IDisposable
    {
        readonly TcpListener _Listener;

        /// <summary>
        /// The port it listens on at 127.0.0.1; asked for as 0, the one the system gave.
        /// </summary>
        public int Port { get; }

        protected DeviceServer(int port)
        {
            _Listener = new TcpListener(IPAddress.Loopback, port);
            _Listener.Start();
            Port = ((IPEndPoint)_Listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _Listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // stopped
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        byte[] reply = Answer(stream, (byte)b);
                        if (reply != null)
                            stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (Exception)
                {
                    // the driver went away, or sent what this device cannot read: the line drops
                }
            }
        }

        /// <summary>
        /// Reads the rest of the frame that starts with first and gives the reply, or null for none.
        /// </summary>
        protected abstract byte[] Answer(Stream stream, byte first);

        /// <summary>
        /// The frame from first through end, or null when the line closes before end.
        /// </summary>
        protected static List<byte> ReadThrough(Stream stream, byte first, byte end)
        {
            var frame = new List<byte> { first };
            int b;
            do
            {
                if ((b = stream.ReadByte()) < 0)
                    return null;
                frame.Add((byte)b);
            } while (b != end);
            return frame;
        }

        public void Dispose()
        {
            _Listener.Stop();
        }
    }
}
