namespace Belveza.Forms.Attributes
{
    /// <summary>
    /// An action named by a DataActionAttribute; it needs a public parameterless constructor.
    /// </summary>
    public interface IDataAction
    {
        void Execute(object dataSource);
    }
}
