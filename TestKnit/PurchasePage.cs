/*
 * Drives an in-app purchase view: a tap on Buy asks the billing service to restore or buy, then
 * shows a success or error banner and logs analytics events. Services are resolved once in the
 * constructor and kept in read-only fields. Buttons are disabled while the billing call runs, and
 * EnableButtons turns them back on only after a failure. A success sets the static
 * Constants._isUserPremium flag.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TestKnit.Classes;
using TestKnit.Interfaces;
using TestKnit.Resources;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchasePage : ContentView
    {
        readonly IAppBilling _appBilling;
        readonly IFirebaseDdbUpdate _firebaseDdbUpdate;
        readonly IFirebaseAnalyticsService _firebaseService;
        readonly IFacebookAnalytics _fbAnalytics;

        public PurchasePage()
        {
            InitializeComponent();

            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            // This update object is built directly rather than resolved, and is handed to the
            // billing call in the buy handler.
            _firebaseDdbUpdate = new FirebaseDdbUpdate();
            _appBilling = DependencyService.Get<IAppBilling>();
            _fbAnalytics = DependencyService.Get<IFacebookAnalytics>();

            // Restore exists only on iOS. Every later change to Button_Restore is guarded the same
            // way, so other platforms never show it.
            if (Device.RuntimePlatform == Device.iOS)
            {
                Button_Restore.IsVisible = true;
            }
        }

        async void Button_Buy_Handler(object sender, EventArgs e)
        {
            _firebaseService?.LogEvent(FirebaseEvents.BuyButtonInPopUpClicked);

            // Disabling Buy blocks repeat taps while the billing call is awaited. It stays
            // disabled after a success because the button is hidden then.
            Button_Buy.IsEnabled = false;
            Button_Buy.Text = AppResources.LoadingWord;

            if (Device.RuntimePlatform == Device.iOS)
            {
                _fbAnalytics?.LogEvent(AppEvent.InitiatedCheckout);
                Button_Restore.IsEnabled = false;
                Button_Restore.Text = AppResources.LoadingWord;
            }

            Tuple<bool?, string> response = await _appBilling.RestoreOrTryPurchase(_firebaseDdbUpdate, true);

            if (response != null)
            {
                // Item1 is a nullable bool, so both null and false go to the failure branch.
                if (response.Item1 == true)
                {
                    // This static flag is read outside this view, so premium status persists after
                    // the view closes.
                    Constants._isUserPremium = true;

                    Button_Buy.IsVisible = false;
                    Label_Issue_Container.BackgroundColor = _bgSuccessColor;
                    Label_Issue.Text = AppResources.BPBuyMessageA;

                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        Button_Restore.IsVisible = false;
                        _fbAnalytics?.LogEvent(AppEvent.Purchased);
                    }

                    _firebaseService?.LogEvent(FirebaseEvents.UserBoughtApp);

                }
                else
                {
                    Label_Issue_Container.BackgroundColor = _bgErrorColor;
                    Button_Buy.Text = AppResources.BPButtonLabelError;

                    // Item2 is matched against enum member names, so the billing service must
                    // report an issue as the exact name. For example, "NotConnected" shows message
                    // D.
                    if (response.Item2 == AppBillingIssues.PurchaseFails.ToString())
                    {
                        Label_Issue.Text = AppResources.BPBuyMessageB;
                    }
                    else if (response.Item2 == AppBillingIssues.ErrorUndefined.ToString())
                    {
                        Label_Issue.Text = AppResources.BPBuyMessageC;
                    }
                    else if (response.Item2 == AppBillingIssues.NotConnected.ToString())
                    {
                        Label_Issue.Text = AppResources.BPBuyMessageD;
                    }
                    else if (response.Item2 == AppBillingIssues.ProductNotFound.ToString())
                    {
                        Label_Issue.Text = AppResources.BPBuyMessageE;
                    }
                    else if (response.Item2 == AppBillingIssues.PurchaseCanceled.ToString())
                    {
                        Label_Issue.Text = AppResources.BPErrorLabel;
                    }
                    else
                    {
                        // Any text that matches no known issue name is shown to the user
                        // unchanged.
                        Label_Issue.Text = response.Item2;
                    }

                    EnableButtons();
                    _firebaseService?.LogEvent(FirebaseEvents.PurchaseFailedOrCanceled, response.Item2);
                }
            }
            else
            {
                // With a null response, only a generic message is shown and no failure event is
                // logged.
                EnableButtons();
                Label_Issue_Container.BackgroundColor = _bgErrorColor;
                Label_Issue.Text = AppResources.BPBuyMessageF;
            }

            // The banner is made visible on every outcome, whether success, known error or null
            // response.
            Label_Issue_Container.IsVisible = true;
            Label_Issue.IsVisible = true;
        }

        /// <summary>
        /// Restores the idle labels and enables the buttons, touching Restore only on iOS.
        /// </summary>
        void EnableButtons()
        {
            Button_Buy.Text = AppResources.BPButtonLabel;
            Button_Buy.IsEnabled = true;

            if (Device.RuntimePlatform == Device.iOS)
            {
                Button_Restore.Text = AppResources.BPButtonRestoreLabel;
                Button_Restore.IsEnabled = true;
            }
        }
    }
}
