/*
 * Builds Play Store addresses from the Android app id: a web page, a market URI for reviews, and
 * the developer page.
 */
using TestKnit.Interfaces;

namespace TestKnit.Droid.Classes
{
    public class NativeFeatures : INativeFeatures
    {
        public string GetStoreLink() => $"https://play.google.com/store/apps/details?id={Constants.AppIdAndroid}";
        public string GetAppReviewLink() => $"market://details?id={Constants.AppIdAndroid}";
        public string GetDeveloperPageLink() => Constants.AndroidDeveloperPage;
    }
}
