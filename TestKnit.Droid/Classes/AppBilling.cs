/*
 * Checks whether the single in-app product in _productId is already owned, and can also buy it,
 * using the InAppBilling plugin. The result is a nullable bool plus a reason string.
 * RestoreOrTryPurchase connects first, then searches existing purchases. Only when tryPurchase is
 * set does it buy and acknowledge the product. The connection is closed in finally on every path
 * inside the try. Purchase exceptions are sent to the supplied Firebase updater before the method
 * returns. Dispose only sets a flag.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using TestKnit.Interfaces;
using TestKnit.Models;
using Xamarin.Forms;

namespace TestKnit.Droid.Classes
{
    public class AppBilling : IAppBilling, IDisposable
    {
        const string _productId = "premium_access";
        private bool _disposed = false;

        /// <summary>
        /// Item1 is true when the product is owned. It is false when the product was never bought
        /// or the purchase failed. It is null when billing is unsupported, cannot connect or throws
        /// unexpectedly. Item2 names the case.
        /// </summary>
        public async Task<Tuple<bool?, string>> RestoreOrTryPurchase(IFirebaseDdbUpdate firebaseDdb, bool tryPurchase = false)
        {
            // This returns before the try, so no disconnect is attempted here.
            if (CrossInAppBilling.IsSupported == false)
                return Tuple.Create((bool?)null, "CrossInAppBilling not supported");

            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync(true);
                if (connected == false)
                    return Tuple.Create((bool?)null, AppBillingIssues.NotConnected.ToString());

                var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
                // The == true comparison turns a null purchase list into false instead of
                // throwing. Any purchase with the matching product id counts, whatever its state.
                var hasPremiumAccessAlreadyBeenPurchasedAndAcknowledged = purchases?.Any(p => p.ProductId == _productId) == true;
                if (hasPremiumAccessAlreadyBeenPurchasedAndAcknowledged)
                    return Tuple.Create((bool?)true, AppBillingIssues.AlreadyPurchased.ToString());

                if (tryPurchase) {
                    var payload = DependencyService.Get<IInAppBillingVerifyPurchase>();
                    var purchase = await billing.PurchaseAsync(_productId, ItemType.InAppPurchase, payload);
                    // Success needs the Purchased state and a non-empty token, because the token
                    // is what AcknowledgePurchaseAsync is given.
                    if (purchase != null && purchase.State == PurchaseState.Purchased && string.IsNullOrEmpty(purchase.PurchaseToken) == false)
                    {
                        await billing.AcknowledgePurchaseAsync(purchase.PurchaseToken);
                        return Tuple.Create((bool?)true, AppBillingIssues.NowPurchased.ToString());
                    }
                    else
                        return Tuple.Create((bool?)false, AppBillingIssues.PurchaseFails.ToString());
                }
                else
                    return Tuple.Create((bool?)false, AppBillingIssues.NeverPurchased.ToString());
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // The error is recorded before returning false. PurchaseError tells whether it
                // arose while buying or restoring.
                await firebaseDdb.SendPurchaseError(new PurchaseExceptionDetails
                {
                    ErrorCode = purchaseEx.HResult,
                    Message = purchaseEx.Message,
                    TargetSiteName = purchaseEx.TargetSite?.Name,
                    Source = purchaseEx.Source,
                    InnerException = purchaseEx.InnerException?.Message,
                    PurchaseError = tryPurchase ? "purchasing" : "restoring",
                    HelpLink = purchaseEx.HelpLink
                });
                return Tuple.Create((bool?)false, AppBillingIssues.PurchaseFails.ToString());
            }
            catch (Exception ex)
            {
                // When buying, the exception message is replaced by a generic code. When
                // restoring, the raw message is returned.
                if (tryPurchase)
                    return Tuple.Create((bool?)null, AppBillingIssues.ErrorUndefined.ToString());
                else
                    return Tuple.Create((bool?)null, ex.Message);
            }
            finally
            {
                // This also runs after the early returns inside the try, so every connected
                // session is closed.
                await billing.DisconnectAsync();
            }
        }

        public void Dispose()
        {
            // Repeated calls do nothing after the first.
            if (_disposed)
                return;

            GC.SuppressFinalize(this);
            _disposed = true;
        }
    }
}
