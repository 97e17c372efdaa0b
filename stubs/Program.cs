// Starts a stand-in of stubs/ and runs it until it is stopped:
//   Stubs.exe printing [http]    the order printing server, on net.tcp or (http) on basic HTTP
//   Stubs.exe devices ID...      the host system's device message server, for each server ID
using System;
using System.Linq;
using System.Threading;
using DeviceMessageServer;
using OrderPrintingServer;

static class Program
{
    static void Main(string[] args)
    {
        if (args[0] == "printing")
            OrderPrintingStandIn.Open(args.Contains("http"));
        else
            DeviceMessageServerStandIn.Open(args.Skip(1).ToArray());
        Console.WriteLine("Stand-in " + string.Join(" ", args) + " listening");
        Thread.Sleep(Timeout.Infinite);
    }
}
