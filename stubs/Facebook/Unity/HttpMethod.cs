// Stand-in for the Facebook SDK's graph request method.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET
    }
}
