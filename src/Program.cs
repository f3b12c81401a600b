using Belveza.Ftp4Elo.Configuration.UI.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    /// <summary>
    /// The start: [configuration folder] [/noelo]. Without a folder the program's own config
    /// folder is used; a folder without server.xml starts an empty configuration.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            EloClientAvailability.DisabledByCommandLine = Array.Exists(args, arg => string.Equals(arg, "/noelo", StringComparison.OrdinalIgnoreCase));
            string configPath = Array.Find(args, arg => !string.Equals(arg, "/noelo", StringComparison.OrdinalIgnoreCase));
            if (configPath != null)
                Ftp4EloConfigDashboard.ConfigPath = System.IO.Path.GetFullPath(configPath);

            Application.EnableVisualStyles();
            Ftp4EloConfigDashboard.Init();
            Application.Run(new FormMain(ServerConfig.GetInstance()));
        }
    }
}
