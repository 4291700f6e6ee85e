// Stand-in for the Facebook SDK's results: the answer every login and graph call gets here, an
// error with an empty result dictionary (sign-in is not available).
namespace Facebook.Unity
{
    using System.Collections.Generic;

    internal sealed class ErrorResult : ILoginResult, IGraphResult
    {
        public ErrorResult(string error)
        {
            Error = error;
            ResultDictionary = new Dictionary<string, object>();
        }

        public bool Cancelled
        {
            get { return false; }
        }

        public string Error { get; }

        public IDictionary<string, object> ResultDictionary { get; }
    }
}
