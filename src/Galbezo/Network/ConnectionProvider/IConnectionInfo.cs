namespace Galbezo.Network.ConnectionProvider
{
    /// <summary>
    /// Marks an asset that describes a backend to connect to. No file calls a member through it.
    /// </summary>
    public interface IConnectionInfo
    {
    }
}
