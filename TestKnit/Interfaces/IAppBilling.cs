using System.Threading.Tasks;

namespace TestKnit.Interfaces
{
    /// <summary>
    /// Store billing for the premium purchase.
    /// </summary>
    public interface IAppBilling
    {
        /// <summary>
        /// First check if this user has this product already through a Google account.
        /// If so, restore it. 
        /// Otherwise, if tryPurchase = true, then try to make the a payment to purchase the APP.
        /// Also, reset Trial period Start Date as reminder of what the trial does has since been cleared.
        /// </summary>
        /// <returns>Tuple of nullable bool(premium status) and string(app billing issue)</returns>
        Task<System.Tuple<bool?, string>> RestoreOrTryPurchase(IFirebaseDdbUpdate firebaseDdb, bool tryPurchase = false);


    }

    /// <summary>
    /// Outcomes a billing attempt can report.
    /// </summary>
    public enum AppBillingIssues
    {
        NotSupported,
        NotConnected,
        NeverPurchased,
        PurchaseFails,
        AlreadyPurchased,
        ProductNotFound,
        NowPurchased,
        ErrorUndefined,
        PurchaseCanceled
    }
}
