/*
 * Shows row statistics for a weekly or a monthly period, switched by two tab labels. OnAppearing
 * resets to the weekly tab, awaits the premium check, then calls LoadData, which refills the bound
 * collection with width-scaled stats for premium users or with locked stats otherwise. The premium
 * flag and the screen width are static fields shared by every instance and read by LoadData, so
 * the premium await has to finish before loading. Closing the purchase modal rechecks premium
 * status and reloads, so the list and the ad banner reflect a purchase made there.
 */
using System;
using System.Collections.Generic;
using TestKnit.Helpers;
using TestKnit.Interfaces;
using TestKnit.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Collections.ObjectModel;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsPage : ContentPage
    {
        /// <summary>
        /// Stays null until OnAppearing reads the theme, and UnFocusAndFocusTabButton treats null
        /// the same as false, giving light colours.
        /// </summary>
        private bool? _isDarkThemeOn;
        private readonly IDbHelper _dbHelper;
        private readonly IStatsDbApi _statsDbApi;
        private readonly IFirebaseAnalyticsService _firebaseService;
        /// <summary>
        /// Static, so all StatsPage instances share it, and OnAppearing overwrites the constructor
        /// value before it loads data.
        /// </summary>
        private static double _screenWidth;
        private readonly PremiumHelper _premiumHelper;
        private FrequencyStats _currentFrequency;

        /// <summary>
        /// Each StatsPage instance has its own list, bound to its own layout.
        /// </summary>
        private ObservableCollection<RowStatsViewModel> _rowStatsList { get; set; }
        /// <summary>
        /// Static and shared across instances, and false until the await in OnAppearing or
        /// Button_Close_Modal completes.
        /// </summary>
        private static bool _isUserPremium { get; set; }

        public StatsPage()
        {
            InitializeComponent();
            DeviceDisplay.KeepScreenOn = true;
            NavigationPage.SetHasNavigationBar(this, false);
            _dbHelper = new Classes.DbHelper();
            _statsDbApi = new Classes.StatsDbApi();
            _premiumHelper = new PremiumHelper();
            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            _screenWidth = Application.Current?.MainPage?.Width ?? 150;
            _rowStatsList = new ObservableCollection<RowStatsViewModel>();
            var type = typeof(MainPage);
            bg_icon1.Source = ImageSource.FromResource("TestKnit.Assets.Images.bg_icon.png", type);
            bg_icon2.Source = ImageSource.FromResource("TestKnit.Assets.Images.bg_icon.png", type);
            // The collection is bound once here, so LoadData only mutates it, because a new
            // collection object would not be bound to the layout.
            BindableLayout.SetItemsSource(List_RowStats_Layout, _rowStatsList);
        }

        protected override async void OnAppearing()
        {
            // The stats API receives the page width minus 150, so a 400-wide main page gives 250,
            // and with no main page the value is 300 - 150 = 150.
            _screenWidth = (Application.Current?.MainPage?.Width ?? 300) - 150;
            _isDarkThemeOn = _dbHelper.IsDarkThemeOn();
            // Highlights the weekly tab and dims the monthly one to match the frequency set on the
            // next line.
            UnFocusAndFocusTabButton(Label_Menu_Monthly, Label_Menu_Weekly);
            _currentFrequency = FrequencyStats.Weekly;
            // Because this method is async void, the page may show before the check ends, but
            // LoadData runs only after the flag is known.
            _isUserPremium = await _premiumHelper.IsUserPremium();
            LoadData();
            AdsContainer.IsVisible = !_isUserPremium;
        }

        private void LoadData()
        {
            try
            {
                if (_rowStatsList != null)
                {
                    // Clearing and then adding item by item lets the bound layout receive change
                    // notifications.
                    _rowStatsList.Clear();
                }

                var viewModelList = new List<RowStatsViewModel>();

                if (_isUserPremium)
                {
                    if (_currentFrequency == FrequencyStats.Monthly)
                    {
                        viewModelList = _statsDbApi.GetMonthlyRowStats(_screenWidth);
                    }
                    else if (_currentFrequency == FrequencyStats.Weekly)
                    {
                        viewModelList = _statsDbApi.GetWeeklyRowStats(_screenWidth);
                    }
                }
                else
                {
                    AdsContainer.IsVisible = true;
                    // Non-premium users get the locked stats for the current frequency, with no
                    // width passed.
                    viewModelList = _statsDbApi.GetLockedRowStats(_currentFrequency);
                }
                
                foreach (var viewModel in viewModelList)
                {
                    _rowStatsList.Add(viewModel);
                }
            }
            catch(Exception ex)
            {
                // Failures are logged to analytics by message only, and the list stays cleared or
                // partly filled.
                _firebaseService.LogEvent(FirebaseEvents.Error_LoadDataOnRowStatsPage, ex.Message);
            }
        }

        private void Button_Menu(object sender, EventArgs e)
        {
            Shell.Current.FlyoutIsPresented = true;
        }

        private void Menu_Monthly_Clicked(object sender, EventArgs e)
        {
            UnFocusAndFocusTabButton(Label_Menu_Weekly, Label_Menu_Monthly);
            _currentFrequency = FrequencyStats.Monthly;
            LoadData();
        }

        private void Menu_Weekly_Clicked(object sender, EventArgs e)
        {
            UnFocusAndFocusTabButton(Label_Menu_Monthly, Label_Menu_Weekly);
            _currentFrequency = FrequencyStats.Weekly;
            LoadData();
        }

        private void UnFocusAndFocusTabButton(Label unfocusBtn, Label focusBtn)
        {
            unfocusBtn.TextColor = (Color)Application.Current.Resources["GreyDark"];
            unfocusBtn.BackgroundColor = Color.Transparent;

            // With the dark theme, the focused tab is white with dark text, and otherwise it is
            // pink with white text.
            focusBtn.TextColor = (_isDarkThemeOn is true) ? (Color)Application.Current.Resources["BgDark"] : Color.White;
            focusBtn.BackgroundColor = (_isDarkThemeOn is true) ? Color.White : (Color)Application.Current.Resources["PinkColor"];
        }

        private void Clicked_RowCount(object sender, EventArgs e)
        {
            // Tapping a row count opens the purchase modal only for non-premium users, and premium
            // users get no action.
            if (!_isUserPremium)
            {
                Purchase_Modal_Container.IsVisible = true;
            }
        }

        async private void Button_Close_Modal(object sender, EventArgs e)
        {
            Purchase_Modal_Container.IsVisible = false;
            // Checks premium status again so that a purchase made in the modal unlocks the stats
            // and hides the ads.
            _isUserPremium = await _premiumHelper.IsUserPremium();
            AdsContainer.IsVisible = !_isUserPremium;
            LoadData();
        }

    }
}
