namespace Belveza.Forms
{
    /// <summary>
    /// The older name of Belveza.Forms.Attributes.IDataSourceControl; a control that implements it
    /// is a data source control under the full name too, so hosts that test for that one reach it.
    /// </summary>
    public interface IDataSourceControl : Belveza.Forms.Attributes.IDataSourceControl
    {
    }
}
