// Stand-in for the HTTP client library's OnRequestFinishedDelegate: the callback an HTTPRequest calls
// when it ends; the response is null when no answer came (see the request's State and Exception).
namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
