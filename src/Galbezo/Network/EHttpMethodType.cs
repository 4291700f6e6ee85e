namespace Galbezo.Network
{
    /// <summary>
    /// The HTTP method a backend request is sent with.
    /// </summary>
    public enum EHttpMethodType
    {
        GET,
        POST,
        HEAD,
        PUT,
        DELETE,
        CONNECT,
        OPTIONS,
        TRACE,
        PATCH
    }
}
