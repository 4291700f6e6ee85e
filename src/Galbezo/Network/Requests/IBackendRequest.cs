namespace Galbezo.Network.Requests
{
    /// <summary>
    /// A request to the backend: its endpoint id, the user and device it is sent for, its HTTP
    /// method and its body (null for none).
    /// </summary>
    public interface IBackendRequest
    {
        string RequestId { get; }

        string UserId { get; }

        string DeviceId { get; }

        EHttpMethodType MethodType { get; }

        object Message { get; }
    }
}
