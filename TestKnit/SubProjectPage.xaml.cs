/*
 * Shows the parts (sub-projects) of one main project and guards how many a free user may add. Each
 * time the page appears, it checks premium status to decide on ads, sets the title, and reloads
 * the list from the sub-project API into a bindable layout. The part count and list stored by that
 * load are used later by the add, open and edit handlers. Adding is allowed for premium users or
 * below the free limit; otherwise a purchase modal is shown instead.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TestKnit.Interfaces;
using TestKnit.ViewModels;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using TestKnit.Helpers;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubProjectPage : ContentPage
    {
        private readonly IKnitSubProjectAPI _knitSubProjectAPI;
        private readonly IFirebaseAnalyticsService _firebaseService;
        /// <summary>
        /// Free users may add a new part only while fewer than this many exist.
        /// </summary>
        private const int _limitPartNumberForFreeUsers = 2;
        /// <summary>
        /// Static, so every instance of this page shares the count from the most recent load.
        /// </summary>
        private static int _currentPartCount;
        /// <summary>
        /// Also static; lookups in NavigateToCountProject use whichever list was loaded last.
        /// </summary>
        private static ObservableCollection<KnitSubProjectViewModel> _knitSubProjectsList;
        private int _mainProjectId;
        private string _mainProjectName;
        private readonly PremiumHelper _premiumHelper;

        public SubProjectPage(int mainProjectId, string mainProjectName)
        {
            InitializeComponent();
            // Keeps the display awake while the page is open.
            DeviceDisplay.KeepScreenOn = true;
            // The built-in bar is hidden, so Button_NavigationBack provides the way back.
            NavigationPage.SetHasNavigationBar(this, false);
            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            _knitSubProjectAPI = new KnitSubProjectAPI();
            _premiumHelper = new PremiumHelper();
            _knitSubProjectsList = new ObservableCollection<KnitSubProjectViewModel>();
            _mainProjectId = mainProjectId;
            _mainProjectName = mainProjectName;
        }

        protected async override void OnAppearing()
        {
            bool isUserPremium = await _premiumHelper.IsUserPremium();
            if (!isUserPremium)
            {
                // Ads are only switched on here; hiding them again happens in Button_Close_Modal.
                AdsContainer.IsVisible = true;
            }
            PageTitle.Text = _mainProjectName;
            // Runs on every appearance, so returning from the add or edit page shows the updated
            // list.
            UpdateSubProjectList();
        }

        private void UpdateSubProjectList()
        {
            try
            {
                var list = _knitSubProjectAPI.GetAllSubProjects(_mainProjectId);
                // A null or empty result both give a count of 0 and an empty collection.
                if (list != null && list.Any())
                {
                    _currentPartCount = list.Count();
                    _knitSubProjectsList = new ObservableCollection<KnitSubProjectViewModel>(list);
                }
                else
                {
                    _currentPartCount = 0;
                    _knitSubProjectsList = new ObservableCollection<KnitSubProjectViewModel>();
                }
                BindableLayout.SetItemsSource(List_KnitSubProjects_Layout, _knitSubProjectsList);
            }
            catch (Exception ex)
            {
                // On failure the error is logged, and the count and bound list stay as they were.
                _firebaseService?.LogEvent(FirebaseEvents.Error_DisplaySubProjectList, ex.Message);
            }
        }

        private async void Nav_AddSubProject(object sender, EventArgs e)
        {
            // The premium check runs first; for a free user, a count of 1 opens the add page,
            // while 2 fails 2 < 2 and opens the modal.
            if (await _premiumHelper.IsUserPremium() ||
                _currentPartCount < _limitPartNumberForFreeUsers)
            {
                await Navigation.PushAsync(new AddOrEditSubProjectPage(_mainProjectId, _mainProjectName));
            }
            else
            {
                Purchase_Modal_Container.IsVisible = true;
            }
        }

        private async void NavigateToCountProject(object sender, EventArgs e)
        {
            // The tapped layout's ClassId must hold the sub-project id as text.
            string classId = ((FlexLayout)sender).ClassId;
            if (!string.IsNullOrEmpty(classId) && int.TryParse(classId, out int currentId))
            {
                var subProject = _knitSubProjectsList.Where(x => x.Id == currentId).First();
                await Navigation.PushAsync(new RowCountPage(_mainProjectId, subProject.Id, _mainProjectName, subProject.PartName));
            }
            else
            {
                await DisplayAlert("Error", "Cannot access porject Id", "Ok");
            }
        }

        private async void Button_EditSubProject(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the sub-project id.
            string idText = ((Button)sender).CommandParameter.ToString();
            if (!string.IsNullOrEmpty(idText) && int.TryParse(idText, out int id))
            {
                await Navigation.PushAsync(new AddOrEditSubProjectPage(_mainProjectId, _mainProjectName, id));
            }
        }

        private async void Button_NavigationBack(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void Button_Close_Modal(object sender, EventArgs e)
        {
            Purchase_Modal_Container.IsVisible = false;
            // Ads visibility follows a fresh premium check and is turned off when that check now
            // returns true.
            bool isUserPremium = await _premiumHelper.IsUserPremium();
            AdsContainer.IsVisible = !isUserPremium;
        }

    }
}
