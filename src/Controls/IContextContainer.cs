/*
 * Exposes a settable reference to the container's currently active context control.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public interface IContextContainer
    {
        IContextControl ActiveContextControl { get; set; }
    }
}
