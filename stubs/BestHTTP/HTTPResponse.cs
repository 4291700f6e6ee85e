// Stand-in for the HTTP client library's HTTPResponse: the server's answer to an HTTPRequest, as
// System.Net.Http received it (status code, reason phrase, body).
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }

        public int StatusCode { get; }

        /// <summary>The status line's reason phrase, e.g. "Not Found".</summary>
        public string Message { get; }

        /// <summary>The body as received.</summary>
        public byte[] Data { get; }

        /// <summary>The body as UTF-8 text.</summary>
        public string DataAsText => Data == null ? null : Encoding.UTF8.GetString(Data);

        /// <summary>A 2xx status, or 304 (not modified).</summary>
        public bool IsSuccess => (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304;
    }
}
