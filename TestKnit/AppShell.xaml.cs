/*
 * Handles the shell menu's buttons, each of which logs an analytics event and then hands off to
 * the platform to share the store link or to open the developer page, review page or Instagram
 * page. The platform services are resolved once in the constructor and kept in the read-only
 * fields. Analytics calls use the null-conditional operator, so they are skipped when no analytics
 * service is registered.
 */
using System;
using TestKnit.Interfaces;
using TestKnit.Models;
using TestKnit.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TestKnit
{
    public partial class AppShell : Shell
    {
        private readonly IAppRating _appRating;
        private readonly INativeFeatures _nativeFeatures;
        private readonly IFirebaseAnalyticsService _firebaseService;

        public AppShell()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            // The rating store is created directly, while the other two services come from the
            // DependencyService registry.
            _appRating = new AppRating();
            _nativeFeatures = DependencyService.Get<INativeFeatures>();
        }

        async void Button_ShareApp(object sender, EventArgs e)
        {
            _firebaseService?.LogEvent(FirebaseEvents.MenuLinkShareAppClicked);
            string storeLink = _nativeFeatures.GetStoreLink();
            ShareTextRequest request = new ShareTextRequest
            {
                Text = storeLink,
                Title = AppResources.SharePopUpTitle
            };
            await Share.RequestAsync(request);
        }
        async void Button_MoreApp(object sender, EventArgs e)
        {
            _firebaseService?.LogEvent(FirebaseEvents.MenuLinkMoreAppClicked);
            await Browser.OpenAsync(_nativeFeatures.GetDeveloperPageLink());           

        }
        async void Button_RateApp(object sender, EventArgs e)
        {
            _firebaseService?.LogEvent(FirebaseEvents.MenuLinkRateAppClicked);
            // The rated flag is saved before the browser opens, so it stays set even if both links
            // fail to open. If the store link fails too, nothing more is tried.
            _appRating.UpdateUsageDetails(new UsageDetails() { Id = 1, HasAlreadyRated = true });
            // The review link is tried first, and the store link only if opening it throws.
            // Failures of the fallback are swallowed silently.
            try
            {
                await Browser.OpenAsync(_nativeFeatures.GetAppReviewLink());
            }
            catch
            {
                try
                {
                    await Browser.OpenAsync(_nativeFeatures.GetStoreLink());
                }
                catch { }
            }

        }
        async void Button_InstaLink(object sender, EventArgs e)
        {
            try
            {
                await Browser.OpenAsync(Constants.InstaUrl);
                // The click is logged only after the browser call returns without throwing. A
                // failure logs an error event with the exception message instead.
                _firebaseService?.LogEvent(FirebaseEvents.MenuLinkInstaClicked);
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "Insta Link Failed - " + ex.Message);                
            }
        }
    }
}
