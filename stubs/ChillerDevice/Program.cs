// Stand-in chiller that answers on a TCP port (a device is not rebuilt).
// Usage: ChillerDevice.exe PORT [smc|dongshin] [SLAVE_ADDRESS]
using System;
using System.Threading;

namespace ChillerDevice
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            string kind = args.Length > 1 ? args[1] : "smc";
            int address = args.Length > 2 ? int.Parse(args[2]) : 1;
            DeviceServer device;
            if (kind == "dongshin")
            {
                var dongShin = new DongShinChillerDevice(port);
                dongShin.Items[7] = "+20.0";
                device = dongShin;
            }
            else
            {
                var smc = new SmcChillerDevice(port, address);
                smc.Registers[SmcChillerDevice.REG_DISCHARGE_TEMP] = 200;
                smc.Registers[SmcChillerDevice.REG_SET_TEMP] = 200;
                device = smc;
            }
            Console.WriteLine("{0} chiller stand-in, listening on 127.0.0.1:{1}", kind, device.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
