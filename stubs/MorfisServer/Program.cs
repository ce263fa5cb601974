// Stand-in for the catalog web service, which cannot be had here: serves a catalog file on this
// machine until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace MorfisServer
{
    static class Program
    {
        /// <summary>
        /// The address that the program's App.config names.
        /// </summary>
        const string PREFIX = "http://localhost:8733/";

        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: MorfisServer <user> <password> [catalog.xml]");
                return 2;
            }
            var catalogPath = args.Length > 2
                ? args[2]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dsMORFIS.xml");

            using (var server = new CatalogServer(PREFIX, args[0], args[1], catalogPath))
            {
                server.Start();
                Console.WriteLine($"Serving {catalogPath} at {PREFIX}");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
