// Stand-in for the in-app billing plugin's types (Plugin.InAppBilling.Abstractions) on the desktop.
namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }
    }
}
