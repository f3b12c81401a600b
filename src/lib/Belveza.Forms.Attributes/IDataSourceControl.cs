namespace Belveza.Forms.Attributes
{
    /// <summary>
    /// A control that edits or shows the object its host gives it.
    /// </summary>
    public interface IDataSourceControl
    {
        object DataSource { get; set; }
    }
}
