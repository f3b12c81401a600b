// Console entry of the HTTP stand-in service (see StandInHttpService), for tries:
//   mono Ftp4EloHttpService.exe [port] [job,job...] [upload folder]
using System;
using System.Threading;

namespace Ftp4EloHttpService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 8080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: Ftp4EloHttpService.exe [port] [job,job...] [upload folder]");
                return 2;
            }
            string[] jobs = args.Length > 1 ? args[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            string folder = args.Length > 2 ? args[2] : null;

            using (StandInHttpService service = new StandInHttpService(port, jobs, folder).Start())
            {
                Console.WriteLine("Listening on " + service.BaseUrl + " (jobs: " + string.Join(", ", jobs) + "; uploads: " + service.UploadFolder + "). Ctrl+C stops.");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
