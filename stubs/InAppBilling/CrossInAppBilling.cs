// Stand-in for the in-app billing plugin (Plugin.InAppBilling, Google Play billing) on the
// desktop: no store is reached and it answers unpaid - nothing is owned and a purchase returns
// null. Only a test may switch it to paid (TestOnlyPaid); then purchases succeed and stay owned
// until consumed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        // Set only by a test's own code; nothing at start-up reads a setting into it.
        internal static bool TestOnlyPaid;

        static readonly InAppBillingImplementation current = new InAppBillingImplementation();

        public static bool IsSupported
        {
            get { return true; }
        }

        public static InAppBillingImplementation Current
        {
            get { return current; }
        }
    }

    public class InAppBillingImplementation
    {
        readonly List<InAppBillingPurchase> owned = new List<InAppBillingPurchase>();

        public Task<bool> ConnectAsync()
        {
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            IEnumerable<InAppBillingPurchase> copy = owned.ToArray();
            return Task.FromResult(copy);
        }

        public Task<bool> ConsumePurchaseAsync(string productId, string purchaseToken)
        {
            int removed = owned.RemoveAll(p => p.ProductId == productId && p.PurchaseToken == purchaseToken);
            return Task.FromResult(removed > 0);
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
        {
            if (!CrossInAppBilling.TestOnlyPaid)
            {
                return Task.FromResult<InAppBillingPurchase>(null);
            }
            InAppBillingPurchase purchase = new InAppBillingPurchase
            {
                Id = Guid.NewGuid().ToString(),
                ProductId = productId,
                PurchaseToken = Guid.NewGuid().ToString(),
                State = PurchaseState.Purchased
            };
            owned.Add(purchase);
            return Task.FromResult(purchase);
        }
    }
}
