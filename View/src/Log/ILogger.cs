namespace Log
{
    /// <summary>
    /// A log that is written to (ILoggerWrite) and watched (ILoggerModel) through one object.
    /// </summary>
    public interface ILogger : ILoggerModel, ILoggerWrite
    {
    }
}
