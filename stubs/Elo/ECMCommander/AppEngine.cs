// Stand-in for ECMCommander, the vendor's ELO archive explorer (stubs/Elo): its engine holds the
// index server session its dialogs browse.
using Belveza.Runtime.Wrappers.ELOIndexServerBS;

namespace ECMCommander.Interfaces
{
    public static class AppEngine
    {
        /// <summary>
        /// The logged-in session the archive browser lists folders from.
        /// </summary>
        public static ELOIXWrapper IXWrapper { get; set; }
    }
}
