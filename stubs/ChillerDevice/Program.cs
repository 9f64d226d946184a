// Stand-in chiller that answers on a TCP port (a device is not rebuilt).
// Usage: ChillerDevice.exe PORT [smc] [SLAVE_ADDRESS]
using System;
using System.Threading;

namespace ChillerDevice
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            int address = args.Length > 2 ? int.Parse(args[2]) : 1;
            var device = new SmcChillerDevice(port, address);
            device.Registers[SmcChillerDevice.REG_DISCHARGE_TEMP] = 200;
            device.Registers[SmcChillerDevice.REG_SET_TEMP] = 200;
            Console.WriteLine("smc chiller stand-in, address {0}, listening on 127.0.0.1:{1}", address, device.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
