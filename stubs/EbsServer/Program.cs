// Replaces the app's server (which is not to be had):
//   dotnet run --project stubs/EbsServer [-- path/to/data.json]
// serves http://127.0.0.1:7100/ from the data file (default: data.json beside the program) until
// stopped with Ctrl-C or killed.
using System;
using System.IO;
using System.Threading;

namespace EbsServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length > 1)
            {
                Console.Error.WriteLine("usage: EbsServer [path/to/data.json]");
                return 2;
            }
            string dataPath = args.Length == 1 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data.json");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };

            Server server;
            try
            {
                server = Server.Start(dataPath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException
                || e is Newtonsoft.Json.JsonException || e is System.Net.HttpListenerException)
            {
                Console.Error.WriteLine("EbsServer cannot start: " + e.Message);
                return 1;
            }

            using (server)
            {
                Console.WriteLine("EbsServer serves " + Server.Prefix + " from " + Path.GetFullPath(dataPath) + " (Ctrl-C stops it)");
                stop.Wait();
            }
            return 0;
        }
    }
}
