/*
 * Shows the shared AdControlView as a Google Mobile Ads banner on Android. The first time the
 * renderer has no native control, it builds a smart-banner AdView from the element's Android unit
 * id. It starts an ad request and sets that view as the native control.
 */
using Android.Gms.Ads;
using Android.Widget;
using TestKnit.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace TestKnit.Droid.Helpers
{
    [System.Obsolete]
    public class AdViewRenderer : ViewRenderer<AdControlView, AdView>
    {
        private AdSize adSize = AdSize.SmartBanner;
        private AdView adView;

        private AdView CreateAdView(string adUnitId)
        {
            // Returning the cached view means the ad is created and requested at most once per
            // renderer.
            if (adView != null) return adView;

            adView = new AdView(Forms.Context)
            {
                AdUnitId = adUnitId,
                AdSize = adSize
            };

            var adParams = new LinearLayout.LayoutParams(
                    LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.WrapContent);

            adView.LayoutParameters = adParams;
            adView.LoadAd(new AdRequest.Builder().Build());
            return adView;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AdControlView> e)
        {
            base.OnElementChanged(e);

            // The Control check stops later element changes from creating another view.
            if (Control == null)
            {
                CreateAdView(Element.AdUnitIdAndroid);
                SetNativeControl(adView);
            }
        }
    }
}
