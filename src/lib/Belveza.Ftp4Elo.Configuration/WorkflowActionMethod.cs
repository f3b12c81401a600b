namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// What a WorkflowAction does with its template: start a workflow from it, or compile it
    /// (with the node Changes applied) before it is started.
    /// </summary>
    public enum WorkflowActionMethod
    {
        Start = 0,
        Compile = 1
    }
}
