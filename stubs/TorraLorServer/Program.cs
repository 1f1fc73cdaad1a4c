// Stand-in for the Kactus application server: `mono TorraLorServer.exe [port]` serves ITorraLorWCF until stopped.
using System;
using System.Threading;
namespace TorraLorServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var puerto = args.Length > 0 ? int.Parse(args[0]) : 8090;
            ServidorTorraLor.Iniciar(puerto);
            Console.WriteLine("TorraLorServer en net.tcp://localhost:" + puerto + "/ITorraLorWCF");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
