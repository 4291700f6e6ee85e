// Stand-in for the Facebook SDK's login result: whether the login was cancelled, and its error.
namespace Facebook.Unity
{
    public interface ILoginResult
    {
        bool Cancelled { get; }

        string Error { get; }
    }
}
