/*
 * Implements the store's billing interface with public fields that a test sets before the app
 * starts. ConnectAsync reports Connects, GetPurchasesAsync returns a Purchased premium_access
 * record when OwnsPro is set, and PurchaseAsync returns Purchased or Canceled according to
 * PurchaseSucceeds; each step can throw its configured exception instead. Restores and
 * Acknowledged record the calls so a test can check them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling;

namespace TestKnit.Tests
{
    /// <summary>
    /// The store as a test sets it: owning Pro, refusing to connect, or answering a purchase
    /// with success or an exception.
    /// </summary>
    public class TestBilling : IInAppBilling
    {
        public bool Connects = true;
        public bool OwnsPro;
        public bool PurchaseSucceeds;
        public Exception PurchaseThrows;
        public Exception RestoreThrows;
        public Exception DisconnectThrows;
        public int Restores;
        public string Acknowledged;

        public Task<bool> ConnectAsync(bool enablePendingPurchases) => Task.FromResult(Connects);

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            // Counted before the throw, so a failing restore still shows in Restores.
            Restores++;
            if (RestoreThrows != null) throw RestoreThrows;
            return Task.FromResult<IEnumerable<InAppBillingPurchase>>(OwnsPro
                ? new[] { new InAppBillingPurchase { ProductId = "premium_access", State = PurchaseState.Purchased, PurchaseToken = "owned" } }
                : Array.Empty<InAppBillingPurchase>());
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase)
        {
            // The exception is thrown from the call itself, not carried in a faulted task.
            if (PurchaseThrows != null) throw PurchaseThrows;
            // A refused purchase comes back Canceled with a null token, so there is nothing to
            // acknowledge.
            return Task.FromResult(new InAppBillingPurchase
            {
                ProductId = productId,
                State = PurchaseSucceeds ? PurchaseState.Purchased : PurchaseState.Canceled,
                PurchaseToken = PurchaseSucceeds ? "new" : null
            });
        }

        public Task<bool> AcknowledgePurchaseAsync(string purchaseToken)
        {
            Acknowledged = purchaseToken;
            return Task.FromResult(true);
        }

        public Task DisconnectAsync() => DisconnectThrows == null ? Task.CompletedTask : throw DisconnectThrows;
    }
}
