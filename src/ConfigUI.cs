using DevExpress.LookAndFeel;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    /// <summary>
    /// The program-wide look of the screens.
    /// </summary>
    public static class ConfigUI
    {
        /// <summary>
        /// Makes the named theme (a DevExpress skin name) the skin of every screen created from
        /// now on; a null or empty name keeps the current skin.
        /// </summary>
        public static void ApplyTheme(string themeName)
        {
            if (string.IsNullOrEmpty(themeName))
                return;

            UserLookAndFeel.Default.SkinName = themeName;
        }
    }
}
