// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): what the server tells
// about itself (its serial, whose first line is the licensee name, and its licence count).
namespace EloixClient.IndexServer
{
    public class ServerInfo
    {
        public License license;
    }

    public class License
    {
        public string serno;
        public int nbOfServerLicenses;
    }
}
