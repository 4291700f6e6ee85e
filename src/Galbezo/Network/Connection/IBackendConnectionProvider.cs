namespace Galbezo.Network.Connection
{
    /// <summary>
    /// Creates the backend connection that a config binds.
    /// </summary>
    public interface IBackendConnectionProvider
    {
        IBackendConnetion RequestConnection();
    }
}
