// Starts the OmniVista stand-in: OmniVistaStub.exe SEED.json [PORT]
using System;
using System.Threading;

namespace OmniVistaStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: OmniVistaStub.exe SEED.json [PORT]");
                Environment.Exit(2);
            }
            Server server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
            server.Start();
            Console.WriteLine("OmniVista stand-in listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
