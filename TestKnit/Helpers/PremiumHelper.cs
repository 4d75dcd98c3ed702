/*
 * Finds out once whether the user is premium and caches the answer in the shared
 * Constants._isUserPremium, so later calls skip billing. On a cache miss it asks the billing
 * service, logs the outcome as an analytics event and caches it. An exception is logged but not
 * cached, so the next call tries again.
 */
using System;
using System.Threading.Tasks;
using TestKnit.Interfaces;
using Xamarin.Forms;

namespace TestKnit.Helpers
{
    /// <summary>
    /// A helper class, used strictly for determining premiums status on startup.
    /// Avoid code duplication in this specific usage (see usages for more details).
    /// </summary>
    public class PremiumHelper
    {
        public async Task<bool> IsUserPremium()
        {
            try
            {
                //Is it already known?
                if (Constants._isUserPremium is not null)
                {
                    return (bool)Constants._isUserPremium;
                }

                var billing = DependencyService.Get<IAppBilling>();
                var firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
                // Item1 is the premium flag, or null if it could not be determined; Item2 is a
                // detail string sent with the logged event.
                Tuple<bool?, string> IAPDetails = await billing.RestoreOrTryPurchase(DependencyService.Get<IFirebaseDdbUpdate>(), false);
                // An undetermined result counts as non-premium and is cached as false.
                if (IAPDetails is null || IAPDetails.Item1 is null)
                {
                    firebaseService?.LogEvent(FirebaseEvents.InAppBillingException, IAPDetails?.Item2);
                    Constants._isUserPremium = false;
                    return false;
                }
                else
                {
                    bool result = (bool)IAPDetails.Item1;
                    FirebaseEvents eventReturned = result ? FirebaseEvents.InAppBillingPremium : FirebaseEvents.InAppBillingNonPremium;
                    firebaseService?.LogEvent(eventReturned, IAPDetails.Item2);
                    Constants._isUserPremium = result;
                    return result;
                }
            }
            catch (Exception ex)
            {
                IFirebaseAnalyticsService? firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
                firebaseService?.LogEvent(FirebaseEvents.ErrorReturningIsUserPremium, ex.Message);
            }

            // Reached only after an exception; returns false without caching.
            return false;
        }

    }
}
