// Stand-in for the Play Store billing plugin (a billing service). It answers unpaid: it connects,
// owns nothing, and a purchase does not go through. Only a test's own call may set Current to
// another implementation (paid, or throwing) or mark billing unsupported.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
        public string PurchaseToken { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(string message) : base(message)
        { }
    }

    /// <summary>
    /// Handed to a purchase so it can be verified; nothing here verifies.
    /// </summary>
    public interface IInAppBillingVerifyPurchase
    { }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(bool enablePendingPurchases);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase);
        Task<bool> AcknowledgePurchaseAsync(string purchaseToken);
        Task DisconnectAsync();
    }

    public static class CrossInAppBilling
    {
        public static bool IsSupported { get; set; } = true;

        public static IInAppBilling Current { get; set; } = new UnpaidBilling();
    }

    /// <summary>
    /// The store as a user who never paid sees it.
    /// </summary>
    public class UnpaidBilling : IInAppBilling
    {
        public Task<bool> ConnectAsync(bool enablePendingPurchases) => Task.FromResult(true);

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase) =>
            Task.FromResult(new InAppBillingPurchase { ProductId = productId, State = PurchaseState.Canceled });

        public Task<bool> AcknowledgePurchaseAsync(string purchaseToken) => Task.FromResult(false);

        public Task DisconnectAsync() => Task.CompletedTask;
    }
}
