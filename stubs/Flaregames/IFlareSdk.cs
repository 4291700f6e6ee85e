// Stand-in for the Flare SDK's client: user binding, adapters and receipt validation.
namespace Flaregames
{
    using Lanralio.Adapters;

    public interface IFlareSdk
    {
        void SetGameUserId(string gameUserId);

        T InitializeAdapter<T>() where T : IAdapter, new();

        void ValidateReceipt(string productId, string currency, string receiptData, string signature);
    }
}
