// Stand-in for the HTTP client library's HTTPRequestStates: where an HTTPRequest is in its life, and
// how it ended.
namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        /// <summary>Made, not sent yet.</summary>
        Initial,

        /// <summary>Sent, waiting for its answer.</summary>
        Processing,

        /// <summary>The server answered (with any status code); the response is set.</summary>
        Finished,

        /// <summary>The request failed before an answer came; Exception says why.</summary>
        Error,

        /// <summary>No connection to the server was made within ConnectTimeout.</summary>
        ConnectionTimedOut,

        /// <summary>The answer did not come within Timeout.</summary>
        TimedOut
    }
}
