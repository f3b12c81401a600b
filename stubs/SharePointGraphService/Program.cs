// Console entry of the Graph stand-in (see StandInGraphService), for tries:
//   mono SharePointGraphService.exe [port] [data file]
// The data file defaults to sample-graph.json beside the program.
using System;
using System.IO;
using System.Threading;

namespace SharePointGraphService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SharePointGraphService.exe [port] [data file]");
                return 2;
            }
            string dataFile = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-graph.json"));

            using (StandInGraphService service = new StandInGraphService(port, dataFile).Start())
            {
                Console.WriteLine("Listening on " + service.GraphBaseUrl + " (token endpoint " + service.TokenEndpoint + ", data file " + service.DataFile + "). Ctrl+C stops.");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
