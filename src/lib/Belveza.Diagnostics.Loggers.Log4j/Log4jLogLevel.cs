namespace Belveza.Diagnostics.Loggers.Log4j
{
    /// <summary>
    /// The levels of log4j, from the most verbose to none. A properties file names them in upper
    /// case (INFO, DEBUG ...); reading ignores the case.
    /// </summary>
    public enum Log4jLogLevel
    {
        All,
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }
}
