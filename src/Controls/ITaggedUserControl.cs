/*
 * Gives a user control a settable caption and description string.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public interface ITaggedUserControl
    {
        string Caption { get; set; }

        string Description { get; set; }
    }
}
