/*
 * Shows the user's projects for the selected status tab, a compact total-row statistic, and
 * premium-only features behind a purchase overlay. The constructor creates the services and binds
 * one observable collection to the layout. OnAppearing then resets to the Active tab, refills that
 * collection, recomputes the statistic and, on the first appearance in the process, may ask for a
 * rating. UpdateProjectList refills the collection in place and sets _currentProjectCount.
 * Nav_AddProject compares that count with the free limit and passes it to the add/edit page.
 * Handlers read the project id from the sender's CommandParameter or ClassId.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TestKnit.Classes;
using TestKnit.Helpers;
using TestKnit.Interfaces;
using TestKnit.Resources;
using TestKnit.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TestKnit
{
    public partial class MainPage : ContentPage
    {
        #region *** Fields ***

        private readonly IKnitProjectAPI _IKnitProjectAPI;
        readonly IFirebaseAnalyticsService _firebaseService;
        readonly IStatsDbApi _statsDbApi;
        readonly IAppRating _appRating;
        readonly INativeFeatures _nativeFeatures;
        readonly IDbHelper _dbHelper;
        readonly PremiumHelper _premiumHelper;
        /// <summary>
        /// Null until OnAppearing reads it; it is compared with == true, so null is treated as the
        /// light theme.
        /// </summary>
        private bool? _isDarkThemeOn;
        /// <summary>
        /// Remembered so the pin handler reloads whichever tab is currently shown.
        /// </summary>
        private ProjectStatuses _currentSelectedTab;
        /// <summary>
        /// Non-premium users may add a project only while _currentProjectCount is below this:
        /// counts 0 and 1 open the add page, 2 opens the purchase overlay. The count is of the tab
        /// last loaded, not of all projects.
        /// </summary>
        private const int _limitProjectNumberForFreeUsers = 2;
        #endregion

        #region *** Properties ***

        /// <summary>
        /// The same instance stays bound to List_KnitProjects_Layout, so it is cleared and refilled
        /// rather than replaced.
        /// </summary>
        private ObservableCollection<KnitProjectViewModel> _knitProjectsList { get; set; }
        /// <summary>
        /// Static, so it is shared by all MainPage instances and holds the item count of the most
        /// recent UpdateProjectList call.
        /// </summary>
        public static int _currentProjectCount { get; set; }
        public static int _mainRowCountStat { get; set; }
        /// <summary>
        /// Static, so once OnAppearing sets it, it stays set for the life of the process. That
        /// suppresses both the database alert and the rating prompt on later pages and appearances.
        /// </summary>
        private static bool _firstLaunch { get; set; }
        #endregion

        #region *** Constructor ***
        public MainPage()
        {
            InitializeComponent();
            DeviceDisplay.KeepScreenOn = true;
            NavigationPage.SetHasNavigationBar(this, false);
            // The alert is not awaited, so the constructor carries on while it is shown.
            if ( !_firstLaunch && string.IsNullOrEmpty(App._ddbLocation))
            {
                DisplayAlert("Database Error", "Can't connect to Database", "Ok");
            }

            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            _IKnitProjectAPI = new KnitProjectAPI();
            _nativeFeatures = DependencyService.Get<INativeFeatures>();
            _appRating = new AppRating();
            _premiumHelper = new PremiumHelper();
            _statsDbApi = new StatsDbApi();
            _dbHelper = new DbHelper();
            _knitProjectsList = new ObservableCollection<KnitProjectViewModel>();


            var type = typeof(MainPage);
            bg_icon1.Source = ImageSource.FromResource("TestKnit.Assets.Images.bg_icon.png", type);
            bg_icon2.Source = ImageSource.FromResource("TestKnit.Assets.Images.bg_icon.png", type);

            // Binding is done once here, which is why _knitProjectsList must never be reassigned.
            BindableLayout.SetItemsSource(List_KnitProjects_Layout, _knitProjectsList);
        }
        #endregion

        #region *** Methods ***

        protected override async void OnAppearing()
        {
            // The theme is read before the tab highlight is applied, because
            // UnFocusAndFocusTabButton picks its colors from it.
            _isDarkThemeOn = _dbHelper.IsDarkThemeOn();
            _currentSelectedTab = ProjectStatuses.Active;
            UnFocusAndFocusTabButton(Label_Menu_Archive, Label_Menu_Active);

            // Only a non-premium result changes the ads and buy button here. Hiding them again is
            // left to Button_Close_Modal.
            var isPremiumUser = await _premiumHelper.IsUserPremium();

            UpdateProjectList(_currentSelectedTab);
            // Called after the list is refilled, because the fallback inside GetMainRowsStat
            // checks whether any project is loaded.
            GetMainRowsStat();

            if (!isPremiumUser)
            {
                Button_BuyApp_Name.IsVisible = true;
                AdsContainer.IsVisible = true;
            }

            if (!_firstLaunch)
            {
                await AskForRating();
                // Set only after the rating flow completes, so the prompt runs at most once per
                // process.
                _firstLaunch = true;
            }
        }

        private void GetMainRowsStat()
        {
            try
            {
                //Try to find database value
                _mainRowCountStat = _statsDbApi.GetMainRowCount();

                // If database value is empty, then calculate the main rows
                if (_mainRowCountStat <= 0 && _knitProjectsList.Any())
                {
                    // Used only when the stored value is zero or negative and at least one project
                    // is shown; otherwise the stored value stands.
                    _mainRowCountStat = _statsDbApi.GetSumCurrentRowCounts();
                }

                // Format: millions
                if (_mainRowCountStat > 999999)
                {
                    // For example, 1,250,000 becomes 1.25, which rounds away from zero to 1.3 and
                    // shows as "1.3m".
                    var rounded = Math.Round((_mainRowCountStat / 1000000.0), 1, MidpointRounding.AwayFromZero);
                    mainRowCountStatLabel.Text = $"{rounded}m";
                }

                //Format: thousands
                else if (_mainRowCountStat > 999)
                {
                    // For example, 12,345 becomes 12.345, which rounds to 12.3 and shows as
                    // "12.3k".
                    var rounded = Math.Round(_mainRowCountStat / 1000.0, 1, MidpointRounding.AwayFromZero);
                    mainRowCountStatLabel.Text = $"{rounded}k";
                }
                else
                {
                    // Values from 0 to 999, and negatives, are shown unformatted.
                    mainRowCountStatLabel.Text = _mainRowCountStat.ToString();
                }
            }
            catch (Exception exception)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_GettingMainRowCountStat, exception.Message);
                // Shows whatever the static held when the exception was thrown, which may be a
                // value from an earlier call.
                mainRowCountStatLabel.Text = _mainRowCountStat.ToString();
            }
        }

        private async Task AskForRating()
        {
            var usageDetails = _appRating.GetUsageDetails();
            if (usageDetails.HasAlreadyRated) return;

            // The prompt appears only once the usage count has reached zero. Otherwise the details
            // are written back unchanged through UpdateUsageDetails.
            if (usageDetails.UsageCount <= 0)
            {
                var answer = await DisplayActionSheet(AppResources.MPQuestionReview, AppResources.CloseWord, null, AppResources.YesWord, AppResources.NoWord);
                // Dismissing the sheet, or choosing Close, resets the usage days so the prompt can
                // come back later.
                if (string.IsNullOrEmpty(answer) || answer == AppResources.CloseWord)
                {
                    _appRating.ResetDaysOfUsage();
                    _firebaseService?.LogEvent(FirebaseEvents.RattingPopUp_Ignore);
                }
                else if (answer == AppResources.YesWord)
                {
                    var validAnswer = await DisplayAlert(AppResources.MPPositiveTitle, AppResources.MPPositiveMessage, AppResources.MPPositiveOptOne, AppResources.MPPositiveOptTwo);
                    if ( validAnswer )
                    {
                        // Marked as rated before the browser opens, so a failure to open either
                        // link does not bring the prompt back.
                        usageDetails.HasAlreadyRated = true;
                        _appRating.UpdateUsageDetails(usageDetails);
                        try
                        {
                            await Browser.OpenAsync(_nativeFeatures.GetAppReviewLink(), BrowserLaunchMode.SystemPreferred);
                        }
                        catch
                        {
                            // If the review link cannot be opened, the general store link is tried
                            // instead. If that fails too, nothing more is tried.
                            try
                            {
                                await Browser.OpenAsync(_nativeFeatures.GetStoreLink(), BrowserLaunchMode.SystemPreferred);
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // Declining the second dialog resets the usage days instead of marking the
                        // app as rated.
                        _appRating.ResetDaysOfUsage();
                    }
                    // Logged whichever button the second dialog returned.
                    _firebaseService?.LogEvent(FirebaseEvents.RattingPopUp_Yes);

                }
                else if (answer == AppResources.NoWord)
                {
                    // Answering No counts as rated, so the user is not asked again.
                    usageDetails.HasAlreadyRated = true;
                    _appRating.UpdateUsageDetails(usageDetails);
                    await DisplayAlert(AppResources.ThankYouWord, AppResources.MPNegativeMessage, AppResources.CloseWord);
                    _firebaseService?.LogEvent(FirebaseEvents.RattingPopUp_No);
                }
            }
            else
            {
                _appRating.UpdateUsageDetails(usageDetails);
            }
        }

        private async void Button_PinProject(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the project id as text; a non-numeric value
            // makes the handler do nothing.
            var strIdValue = ((Button)sender).CommandParameter.ToString();

            if (!string.IsNullOrEmpty(strIdValue) && int.TryParse(strIdValue, out var parsedValue))
            {
                _IKnitProjectAPI.SwitchPinProperty(parsedValue);
                // The list is reloaded 15 ms after the pin switch, so the new pin order is read
                // back from the API.
                await Task.Delay(15);
                UpdateProjectList(_currentSelectedTab);
            }
        }
        private void UpdateProjectList(ProjectStatuses type)
        {
            try
            {
                var getAllProjects = _IKnitProjectAPI.GetAllProjects(type);

                // Cleared before counting, so both the collection and _currentProjectCount start
                // from zero.
                if (_knitProjectsList != null) _knitProjectsList.Clear();

                _currentProjectCount = 0;

                // Label_NoProject is shown only for an empty Archive tab; an empty Active tab
                // leaves its visibility as it was.
                if (getAllProjects.Any())
                {
                    Label_NoProject.IsVisible = false;

                    foreach (var item in getAllProjects)
                    {
                        _currentProjectCount++;
                        _knitProjectsList.Add(item);
                    }
                }
                else if (type == ProjectStatuses.Archive)
                {
                    Label_NoProject.IsVisible = true;
                }
            }
            catch (Exception exception)
            {
                // If an exception is thrown during the loop, the list and count keep the items
                // added before it.
                _firebaseService?.LogEvent(FirebaseEvents.Error_DisplayProjectList, exception.Message);
            }
        }


        #endregion

        #region *** Pop-ups and navigation ***

        private async void Nav_AddProject(object sender, EventArgs e)
        {
            // Premium is checked first; the count limit applies only when that check returns
            // false.
            if (await _premiumHelper.IsUserPremium() || _currentProjectCount < _limitProjectNumberForFreeUsers)
            {
                try
                {
                    var nav_AddProject = new AddOrEditProjectPage(_currentProjectCount);
                    await Navigation.PushAsync(nav_AddProject);
                }
                catch (Exception exception)
                {
                    await DisplayAlert("ERROR", exception.Message, "Ok");
                }
            }
            else
            {
                Purchase_Modal_Container.IsVisible = true;
                _firebaseService?.LogEvent(FirebaseEvents.UserSawBuyPopUp);
            }
        }

        private async void Button_NavigateToNextPage(object sender, EventArgs e)
        {
            // The tapped layout's ClassId holds the project id.
            var strIdValue = ((FlexLayout)sender).ClassId;
            if (!string.IsNullOrEmpty(strIdValue) && int.TryParse(strIdValue, out var parsedValue))
            {
                // First throws if no loaded project has this id.
                var selectedItem = _knitProjectsList.Where(x => x.Id == parsedValue).First();
                // The default sub-project id is used only for single-part projects; multi-part
                // projects go to SubProjectPage instead.
                var defaultSubProject = _IKnitProjectAPI.GetDefaultSubProjectId(parsedValue);

                // Single-part projects go straight to RowCountPage with the default sub-project.
                if (!selectedItem.HasMultiParts)
                {
                    await Navigation.PushAsync(new RowCountPage(selectedItem.Id, defaultSubProject, selectedItem.ProjectName, null));
                }
                else
                {
                    await Navigation.PushAsync(new SubProjectPage(selectedItem.Id, selectedItem.ProjectName));
                }
            }
            else
            {
                await DisplayAlert("Error", "Cannot access project Id", "Ok");
            }
        }

        private async void Button_EditProject(object sender, EventArgs e)
        {
            var strIdValue = ((Button)sender).CommandParameter.ToString();
            if (!string.IsNullOrEmpty(strIdValue) && int.TryParse(strIdValue, out var parsedValue))
            {
                // The edit page gets the same count as the add page, plus the project id to edit.
                var addOrEditProjectPage = new AddOrEditProjectPage(_currentProjectCount, parsedValue);
                await Navigation.PushAsync(addOrEditProjectPage);
            }
        }

        private void Label_Menu_Active_Project(object sender, EventArgs e)
        {
            UnFocusAndFocusTabButton(Label_Menu_Archive, Label_Menu_Active);
            UpdateProjectList(ProjectStatuses.Active);
            // The tab is recorded after the reload, so a pin during the reload still refers to the
            // previous tab.
            _currentSelectedTab = ProjectStatuses.Active;
        }

        private async void Label_Menu_Archive_Project(object sender, EventArgs e)
        {
            // The Archive tab is premium-only; non-premium users get the purchase overlay and stay
            // on the current tab.
            if (await _premiumHelper.IsUserPremium())
            {
                UnFocusAndFocusTabButton(Label_Menu_Active, Label_Menu_Archive);
                UpdateProjectList(ProjectStatuses.Archive);
                _currentSelectedTab = ProjectStatuses.Archive;
            }
            else
            {
                Purchase_Modal_Container.IsVisible = true;
                _firebaseService?.LogEvent(FirebaseEvents.UserSawBuyPopUp);
            }
        }


        /// <summary>
        /// The first label loses its highlight and the second gains it. In dark theme the focused
        /// label gets white text on BaseColor; otherwise it gets BaseColor text on white.
        /// </summary>
        private void UnFocusAndFocusTabButton(Label unfocusBtn, Label focusBtn)
        {
            unfocusBtn.TextColor = (Color)Application.Current.Resources["BaseColor"];
            unfocusBtn.BackgroundColor = Color.Transparent;
            focusBtn.TextColor = _isDarkThemeOn == true ? Color.White : (Color)Application.Current.Resources["BaseColor"];
            focusBtn.BackgroundColor = _isDarkThemeOn == true ? (Color)Application.Current.Resources["BaseColor"] : Color.White;
        }

        private async void Button_Close_Modal(object sender, EventArgs e)
        {
            Purchase_Modal_Container.IsVisible = false;

            // Premium is checked again on close, so a purchase made in the overlay hides the ads
            // and buy button.
            if (!await _premiumHelper.IsUserPremium())
            {
                AdsContainer.IsVisible = true;
                Button_BuyApp_Name.IsVisible = true;
            }
            else
            {
                AdsContainer.IsVisible = false;
                Button_BuyApp_Name.IsVisible = false;
            }
        }

        private void Button_Buy(object sender, EventArgs e)
        {
            Purchase_Modal_Container.IsVisible = true;
            _firebaseService?.LogEvent(FirebaseEvents.UserSawBuyPopUp);
        }

        private void Button_Menu(object sender, EventArgs e)
        {
            // Opens the Shell flyout menu rather than navigating to a page.
            Shell.Current.FlyoutIsPresented = true;
        }
        #endregion
    }
}
