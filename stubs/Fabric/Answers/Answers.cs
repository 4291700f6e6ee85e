// Stand-in for Fabric's Answers analytics: events are accepted and dropped; the item names of the
// purchases logged are kept, in order, for a test to read (LoggedPurchases).
namespace Fabric.Answers
{
    using System.Collections.Generic;

    public static class Answers
    {
        /// <summary>The item name of each purchase logged, in order.</summary>
        public static readonly List<string> LoggedPurchases = new List<string>();

        public static void LogPurchase(decimal price, string currency, bool success, string itemName)
        {
            LoggedPurchases.Add(itemName);
        }
    }
}
