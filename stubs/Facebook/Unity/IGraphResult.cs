// Stand-in for the Facebook SDK's graph request result: cancelled flag, error and the parsed answer.
namespace Facebook.Unity
{
    using System.Collections.Generic;

    public interface IGraphResult
    {
        bool Cancelled { get; }

        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }
}
