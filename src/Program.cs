namespace Belveza.Ftp4Elo.Configuration.UI
{
    /// <summary>
    /// The start. The main window joins it when it comes into the build.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            EloClientAvailability.DisabledByCommandLine = Array.Exists(args, arg => string.Equals(arg, "/noelo", StringComparison.OrdinalIgnoreCase));
        }
    }
}
