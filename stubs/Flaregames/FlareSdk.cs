// Stand-in for the Flare SDK's client: the account and receipt service is not reachable in this
// build, so the user id and the receipts handed to it are accepted and dropped (no receipt is
// ever validated); adapters are built and started for real.
namespace Flaregames
{
    using Lanralio.Adapters;

    internal sealed class FlareSdk : IFlareSdk
    {
        public void SetGameUserId(string gameUserId)
        {
        }

        public T InitializeAdapter<T>() where T : IAdapter, new()
        {
            var adapter = new T();
            adapter.Initialize();
            return adapter;
        }

        public void ValidateReceipt(string productId, string currency, string receiptData, string signature)
        {
        }
    }
}
