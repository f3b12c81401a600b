/*
 * Extends the library's data source control contract with a settable, untyped DataSource.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public interface IDataSourceControl : Belveza.Forms.Attributes.IDataSourceControl
    {
        object DataSource { get; set; }
    }
}
