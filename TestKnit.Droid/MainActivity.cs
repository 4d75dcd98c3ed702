/*
 * Starts the Android app. The activity initializes Xamarin.Forms and the current-activity plugin
 * with itself, then hands App a database path in the user's personal folder. The assembly
 * attributes register the Android services with DependencyService and register the ad renderer for
 * AdControlView.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using Plugin.CurrentActivity;
using TestKnit.Controls;
using TestKnit.Droid.Classes;
using TestKnit.Droid.Helpers;
using Xamarin.Forms;

[assembly: Dependency(typeof(AppBilling))]
[assembly: Dependency(typeof(NativeFeatures))]
[assembly: Dependency(typeof(FirebaseAnalyticsService))]
[assembly: Dependency(typeof(FacebookAnalytics))]
[assembly: Dependency(typeof(TestKnit.Classes.FirebaseDdbUpdate))]
[assembly: ExportRenderer(typeof(AdControlView), typeof(AdViewRenderer))]

namespace TestKnit.Droid
{
    [Activity(Label = "TestKnit", MainLauncher = true)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            // SpecialFolderOption.Create makes the folder exist before the path is used.
            var dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), Constants.DbName);
            LoadApplication(new App(dbPath));
        }
    }
}
