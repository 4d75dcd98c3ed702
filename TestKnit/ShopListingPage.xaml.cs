/*
 * Shows shops loaded from an embedded JSON file chosen by a country code, and lets the user change
 * that code with a picker. The constructor derives a starting code from the device region in
 * SetCountryCode and stores it in Constants.CountryCode, then PopulateShopListing fills the
 * observable collection bound to ShopListingContainer. LocationChanged rewrites
 * Constants.CountryCode from the picker and reloads only when the code differs from the static
 * _currentCountryCode. AdjustFlexGridLayout swaps the gridItemWidth resource by screen width on
 * each appearance, and analytics events are logged when the Firebase service resolves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Reflection;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Globalization;
using TestKnit.Models;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using TestKnit.Resources;
using TestKnit.Interfaces;
using TestKnit.ViewModels;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopListingPage : ContentPage
    {
        /// <summary>
        /// Created before InitializeComponent and kept as the same instance, so the binding set at
        /// the end of the constructor follows every later Clear and Add.
        /// </summary>
        private ObservableCollection<ShopViewModel> _shopListing { get; set; }

        // Firebase
        private readonly IFirebaseAnalyticsService _firebaseService;
        /// <summary>
        /// These three fields are static, so their values are shared by all instances of the page
        /// for the life of the process.
        /// </summary>
        private static bool UniqueUserSessionVisit = false;
        private static string _currentCountryCode = null;
        private static bool _requiredRepopulateShopListing = false;

        /// <summary>
        /// Several entries share the code "de", so a lookup by code finds the first of them
        /// (ShopListPageLocationDE), while a lookup by name can pick any of them.
        /// </summary>
        List<Country> Countries = new List<Country>
        {
            new Country("United States", "us"),
            new Country(AppResources.ShopListPageLocationDE, "de"),
            new Country(AppResources.ShopListPageLocationLU, "de"),
            new Country(AppResources.ShopListPageLocationLI, "de"),
            new Country(AppResources.ShopListPageLocationAT, "de"),
            new Country(AppResources.ShopListPageLocationSW, "de"),
            new Country(AppResources.ShopListPageLocationROW, "row"),
        };

        public ShopListingPage()
        {
            _shopListing = new ObservableCollection<ShopViewModel>();
            InitializeComponent();

            // Keep the screen on while this page is shown
            DeviceDisplay.KeepScreenOn = true;

            // Hiding the nav bar for now
            NavigationPage.SetHasNavigationBar(this, false);

            // May be null, which is why every analytics call below uses ?. to skip logging.
            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();

            // Set gridItem width initially to width of each Grid position
            Resources["gridItemWidth"] = Resources["twoColumnsWidth"];

            LocationPicker.ItemsSource = Countries.Select(x => x.Name).ToList();
            SetCountryCode();

            // Populate a list of the potential shops, which the user will be able to select from
            PopulateShopListing();
            // Set only after the first population, so a LocationChanged call before this point
            // updates the code without loading. Being static, it is already true for any later
            // instance.
            _requiredRepopulateShopListing = true;

            // Assingn the observable collection to be the source of the binding
            BindableLayout.SetItemsSource(ShopListingContainer, _shopListing);
        }

        protected override void OnAppearing()
        {
            _firebaseService?.LogEvent(FirebaseEvents.VisitingShopListingPage);
            // The visiting event is logged on every appearance; the unique-visit event is logged
            // only once per process.
            if (!UniqueUserSessionVisit)
            {
                UniqueUserSessionVisit = true;
                _firebaseService?.LogEvent(FirebaseEvents.UniqueUserVisitShopListingPage);
            }

            // Adjust Grid layout on refresh
            AdjustFlexGridLayout();
        }

        void SetCountryCode()
        {
            // Stays "row" if the region name is blank or reading it throws.
            var countryCode = "row";

            // AdvertisingID does not seem well supported on all phones, so trying to use regioninfo which exists
            try
            {
                var countryName = RegionInfo.CurrentRegion?.Name?.ToLower();
                if (!string.IsNullOrWhiteSpace(countryName))
                {
                    // Both two- and three-letter region names are matched. For example, "at" or
                    // "aut" gives "de", and "fr" gives "row" and logs the unmatched name.
                    switch (countryName)
                    {
                        case "us":
                            countryCode = "us";
                            break;
                        case "de":
                        case "be":
                        case "bel":
                        case "at":
                        case "aut":
                        case "deu":
                        case "ch":
                        case "che":
                        case "li":
                        case "lie":
                        case "lu":
                        case "lux":
                            countryCode = "de";
                            break;
                        default:
                            countryCode = "row";
                            _firebaseService?.LogEvent(FirebaseEvents.NoShopForLocation2, countryName);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_GettingUserLocation, ex.Message);
            }

            // The code is always "us", "de" or "row", and each has an entry, so a country is found
            // and the picker and Constants.CountryCode are set.
            var country = Countries.FirstOrDefault(x => x.CountryCode == countryCode);
            if (country != null)
            {
                LocationPicker.SelectedItem = LocationPicker.Items.First(x => x == country.Name);
                Constants.CountryCode = country.CountryCode;
            }

            // Recorded as the baseline that LocationChanged compares against.
            _currentCountryCode = Constants.CountryCode;
         }

        public void AdjustFlexGridLayout()
        {
            // Change the width of the Grid items based on the current Device Width
            try
            {
                double screenWidth = Application.Current?.MainPage?.Width ?? 0;
                // With no main page or no measured width yet, the resource is left as it is.
                if (screenWidth <= 0) { return; }

                // Widths fall into ranges: 150 gives tiny, 320 gives one column, 600 gives three,
                // and 200 to 550 inclusive (for example 400) falls through to two.
                if (screenWidth < 200)
                {
                    Resources["gridItemWidth"] = Resources["tinyColumnsWidth"];
                    return;
                }

                if (screenWidth < 350)
                {
                    Resources["gridItemWidth"] = Resources["oneColumnsWidth"];
                    return;
                }

                if (screenWidth > 550)
                {
                    Resources["gridItemWidth"] = Resources["threeColumnsWidth"];
                    return;
                }
            }
            catch { }

            // Default to two columns
            Resources["gridItemWidth"] = Resources["twoColumnsWidth"];
        }

        public void PopulateShopListing()
        {
            try
            {
                // For "de" this resolves to the resource "TestKnit.ShopFiles.shops-etsy-de.json".
                var countryCode = Constants.CountryCode;

                // Create the Json File Name and parse the Json File
                var jsonFilename = $"shops-etsy-{countryCode}.json";
                var assembly = typeof(ShopListingPage).GetTypeInfo().Assembly;
                var resourcePath = "TestKnit.ShopFiles." + jsonFilename;

                // A missing resource yields a null stream, and the StreamReader constructor then
                // throws ArgumentNullException, which lands in the catch below.
                using (var stream = new StreamReader(assembly.GetManifestResourceStream(resourcePath)))
                {
                    string jsonString = stream.ReadToEnd();
                    if (string.IsNullOrWhiteSpace(jsonString))
                    {
                        throw new NullReferenceException("PopulateShopListing Error - JsonString is null or empty");
                    }

                    // Shops are ordered newest first by DateAdded before being added to the list.
                    var listOfShops = JsonSerializer.Deserialize<List<ShopViewModel>>(jsonString)
                        .OrderByDescending(x => x.DateAdded);
                    if (listOfShops == null || !listOfShops.Any())
                    {
                        throw new NullReferenceException("PopulateShopListing Error - Shops Listing is empty");
                    }

                    // The collection is cleared and refilled item by item, so the bound layout
                    // sees each change.
                    if (_shopListing != null) { _shopListing.Clear(); }
                    foreach (var shop in listOfShops)
                    {
                        _shopListing.Add(shop);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the bound listing is emptied and the message and stack trace are
                // logged. The page is never left half filled by an exception.
                _shopListing.Clear();

                _firebaseService?.LogEvent(FirebaseEvents.Error_LoadingShopListing2, $"Exception={ex.Message}, ST={ex.StackTrace}");
            }
        }

        private async void ShopItemClicked(object sender, EventArgs e)
        {
            // The shop URL is carried in the tapped StackLayout's ClassId; it is logged before the
            // browser opens.
            var url = ((StackLayout)sender).ClassId;

            _firebaseService?.LogEvent(FirebaseEvents.ShopItemClicked, url);
            await Browser.OpenAsync(url);
        }

        private void Button_Menu(object sender, EventArgs e)
        {
            // Opens the shell flyout menu.
            Shell.Current.FlyoutIsPresented = true;
        }

        private void LocationChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;

            // Record the new countryCode value
            var newLocationName = picker.SelectedItem as string;
            // The selected name must match one of the Countries names. Switching between two
            // entries that share "de" leaves the code unchanged, so no reload happens.
            Constants.CountryCode = Countries.First(x => x.Name == newLocationName).CountryCode;

            // If country code has changed, then repopulate the shop listing
            if (_currentCountryCode != Constants.CountryCode)
            {
                _currentCountryCode = Constants.CountryCode;
                // Before the constructor finishes its first load, a code change is only recorded
                // here and does not trigger a load.
                if (_requiredRepopulateShopListing)
                {
                    PopulateShopListing();
                }
            }
        }
    }
}
