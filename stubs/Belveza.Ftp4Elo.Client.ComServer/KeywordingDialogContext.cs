// Stand-in for the Ftp4Elo desktop client component (Belveza.Ftp4Elo.Client.ComServer): what the
// MiniClient is started with. The component is late-bound to the configuration model, so rule and
// import directory are plain objects here (an ImportRule and an ImportDir).
namespace Belveza.Ftp4Elo.Client.ComServer
{
    public class KeywordingDialogContext
    {
        public object ImportRule { get; set; }

        public object ImportDir { get; set; }

        public string ImportDirName { get; set; }

        public string BusinessObjectName { get; set; }

        public bool Simulate { get; set; }
    }
}
