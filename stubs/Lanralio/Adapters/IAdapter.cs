// Stand-in for the adapter layer under the Flare SDK: an adapter that the SDK builds and starts
// (IFlareSdk.InitializeAdapter).
namespace Lanralio.Adapters
{
    public interface IAdapter
    {
        void Initialize();
    }
}
