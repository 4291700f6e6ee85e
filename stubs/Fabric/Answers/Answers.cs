// Stand-in for Fabric's Answers analytics: events are accepted and dropped.
namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogPurchase(decimal price, string currency, bool success, string itemName)
        {
        }
    }
}
