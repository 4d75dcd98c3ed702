using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling;

namespace TestKnit.Tests
{
    /// <summary>
    /// The store as a test sets it: owning Pro, or failing a purchase with an exception.
    /// </summary>
    class TestBilling : UnpaidBilling, IInAppBilling
    {
        public bool OwnsPro;
        public bool PurchaseThrows;

        Task<IEnumerable<InAppBillingPurchase>> IInAppBilling.GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult<IEnumerable<InAppBillingPurchase>>(OwnsPro
                ? new[] { new InAppBillingPurchase { ProductId = "premium_access", State = PurchaseState.Purchased, PurchaseToken = "token" } }
                : Array.Empty<InAppBillingPurchase>());

        Task<InAppBillingPurchase> IInAppBilling.PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase) =>
            PurchaseThrows ? throw new InAppBillingPurchaseException("The store refused the purchase")
                : PurchaseAsync(productId, itemType, verifyPurchase);
    }
}
