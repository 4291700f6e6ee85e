// Stand-in for the HTTP client library's HTTPMethods: the request methods an HTTPRequest can use.
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch
    }
}
