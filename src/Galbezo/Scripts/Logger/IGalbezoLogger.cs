namespace Galbezo.Scripts.Logger
{
    /// <summary>
    /// Logger of one class, handed out by LogManager. A format with arguments is filled in as
    /// string.Format does; a message without arguments is written as it is.
    /// </summary>
    public interface IGalbezoLogger
    {
        void LogDebug(string message);

        void LogDebug(string format, params object[] args);

        void LogDebug(string format, params StringAction[] args);

        void LogInfo(string message);

        void LogInfo(string format, params object[] args);

        void LogInfo(string format, params StringAction[] args);

        void LogWarning(string message);

        void LogWarning(string format, params object[] args);

        void LogWarning(string format, params StringAction[] args);

        void LogError(string message);

        void LogError(string format, params object[] args);

        void LogError(string format, params StringAction[] args);
    }
}
