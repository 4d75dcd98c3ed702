/*
 * Lets the user create a knitting project, or edit or delete a stored one, and returns to the
 * previous page when done. The constructor picks add or edit mode from projectPageId. In edit
 * mode, OnAppearing loads the stored project into _knitProject and copies it into the controls.
 * Button_SaveProject reads the controls back and either adds a project (Id 0) or updates the
 * existing one (Id above 0). _knitProject is the shared state: its Id selects add or edit, and its
 * fields are the baseline that Button_NavigationBack compares with the controls to find unsaved
 * changes.
 */
using System;
using System.Collections.Generic;
using TestKnit.Interfaces;
using TestKnit.Resources;
using TestKnit.ViewModels;
using TestKnit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;

namespace TestKnit
{
    public partial class AddOrEditProjectPage : ContentPage
    {
        // Services
        private readonly IKnitProjectAPI _IKnitProjectAPI;
        private readonly IFirebaseAnalyticsService? _firebaseService;

        /// <summary>
        /// Free users may add a project only while _currentProjectCount is below this. With 0 or 1
        /// existing projects the add goes ahead; with 2 the purchase modal is shown instead.
        /// </summary>
        private const int _limitProjectNumberForFreeUsers = 2;

        // Props used in page
        private readonly int _currentProjectCount;
        /// <summary>
        /// Set only in edit mode. It stays null when adding, so OnAppearing skips the database
        /// load.
        /// </summary>
        private readonly int? _mainProjectId;
        /// <summary>
        /// Button_SaveProject and Button_DeleteProject branch on this object's Id. Edit mode
        /// updates this same instance in place, so the stored Id is kept when saving.
        /// </summary>
        private KnitProjectViewModel _knitProject { get; set; }
        private readonly PremiumHelper _premiumHelper;

        public AddOrEditProjectPage(int projectCount, int? projectPageId = null)
        {
            InitializeComponent();
            DeviceDisplay.KeepScreenOn = true;
            NavigationPage.SetHasNavigationBar(this, false);
            Application.Current
                .On<Xamarin.Forms.PlatformConfiguration.Android>()
                .UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);


            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
            _IKnitProjectAPI = new KnitProjectAPI();
            _knitProject = new KnitProjectViewModel();
            _premiumHelper = new();

            _currentProjectCount = projectCount;
            // The order of these entries matters: GetProjectType casts the selected index straight
            // to ProjectStatuses, and DropDown_Status_Change treats index 1 as premium-only.
            ProjectStatus.ItemsSource = new List<string>{
               AppResources.MPMenuOne.ToLower(),
               AppResources.MPMenuTwo.ToLower(),
            };


            DeleteProjectButton.IsVisible = projectPageId != null;

            // Add mode preselects the first status. Edit mode leaves the picker for OnAppearing to
            // set from the stored ProjectType.
            if (projectPageId == null)
            {
                PageTitle.Text = AppResources.APTitleAdd;
                ProjectStatus.SelectedIndex = 0;
            }
            else
            {
                _mainProjectId = projectPageId;
                PageTitle.Text = AppResources.APTitleEdit;
            }
        }

        /// <summary>
        /// Runs on every appearance. In edit mode it reloads from the database each time and
        /// overwrites whatever is in the controls.
        /// </summary>
        protected async override void OnAppearing()
        {
            if (_mainProjectId != null)
            {
                var projectToView = _IKnitProjectAPI.GetProjectById((int)_mainProjectId);
                if (projectToView != null)
                {
                    _knitProject.Id = projectToView.Id;
                    _knitProject.ProjectName = projectToView.ProjectName;
                    _knitProject.HasMultiParts = projectToView.HasMultiParts;
                    _knitProject.YarnDetails = projectToView.YarnDetails;
                    _knitProject.NeedleSize = projectToView.NeedleSize;
                    _knitProject.DyeLot = projectToView.DyeLot;
                    // A null stored flag becomes true, so the bool casts below never see null.
                    // Saving afterwards then stores true for that flag.
                    _knitProject.StopwatchVisible = projectToView.StopwatchVisible == null ? true : projectToView.StopwatchVisible;
                    _knitProject.SecondCounterVisible = projectToView.SecondCounterVisible == null ? true : projectToView.SecondCounterVisible;
                    _knitProject.ProjectType = (ProjectStatuses)projectToView.ProjectType;


                    ProjectName.Text = _knitProject.ProjectName;
                    Multiparts.IsToggled = _knitProject.HasMultiParts;
                    NeedleSize.Text = _knitProject.NeedleSize;
                    YarnDetails.Text = _knitProject.YarnDetails;
                    DyeLot.Text = _knitProject.DyeLot;
                    StopwatchSwitch.IsToggled = (bool)_knitProject.StopwatchVisible;
                    SecondCountSwitch.IsToggled = (bool)_knitProject.SecondCounterVisible;
                    // Turns the enum value back into a picker index. This relies on the enum's
                    // values matching the picker order, 0 and 1.
                    ProjectStatus.SelectedIndex = (int)_knitProject.ProjectType;
                }
                else
                {
                    await DisplayAlert("Error", "Can't retrieve project from Database", "Ok");
                }
            }

            // Ads are shown only for non-premium users. The check runs after any project load.
            if (!await _premiumHelper.IsUserPremium())
            {
                AdsContainer.IsVisible = true;
            }
        }

        /// <summary>
        /// An empty or missing name shows the form error and leaves the page open. Otherwise the
        /// page pops after the add or edit, even when the database call fails and an alert has been
        /// shown. Any exception, including one from navigation, is caught and shown with its full
        /// text.
        /// </summary>
        private async void Button_SaveProject(object sender, EventArgs e)
        {
            try
            {
                if (ProjectName != null && !string.IsNullOrEmpty(ProjectName.Text))
                {
                    //ToAdd
                    if (_knitProject.Id == 0)
                    {
                        // Premium users skip the count limit. For example, a free user with
                        // projectCount 1 passes, since 1 < 2; with 2, no project is added, and the
                        // modal is shown and logged instead.
                        if ((await _premiumHelper.IsUserPremium()) || _currentProjectCount < _limitProjectNumberForFreeUsers)
                        {
                            var newKnitProject = new KnitProjectViewModel()
                            {
                                ProjectName = ProjectName.Text,
                                HasMultiParts = Multiparts.IsToggled,
                                NeedleSize = NeedleSize.Text,
                                YarnDetails = YarnDetails.Text,
                                DyeLot = DyeLot.Text,
                                SecondCounterVisible = SecondCountSwitch.IsToggled,
                                StopwatchVisible = StopwatchSwitch.IsToggled,
                                ProjectType = GetProjectType()
                            };
                            if (!_IKnitProjectAPI.AddNewKnitProject(newKnitProject))
                            {
                                await DisplayAlert("Database Error", "Can't add new project to Database", "Ok");
                            }
                        }
                        else
                        {
                            Purchase_Modal_Container.IsVisible = true;
                            _firebaseService?.LogEvent(FirebaseEvents.UserSawBuyPopUp);
                        }
                    }
                    //ToEdit
                    else if (_knitProject.Id > 0)
                    {
                        // Copies the control values into the loaded _knitProject, so
                        // EditKnitProject receives the original Id together with the new values.
                        _knitProject.ProjectName = ProjectName.Text;
                        _knitProject.HasMultiParts = Multiparts.IsToggled;
                        _knitProject.NeedleSize = NeedleSize.Text;
                        _knitProject.YarnDetails = YarnDetails.Text;
                        _knitProject.DyeLot = DyeLot.Text;
                        _knitProject.SecondCounterVisible = SecondCountSwitch.IsToggled;
                        _knitProject.StopwatchVisible = StopwatchSwitch.IsToggled;
                        _knitProject.ProjectType = GetProjectType();
                        if (!_IKnitProjectAPI.EditKnitProject(_knitProject))
                        {
                            await DisplayAlert("Database Error", "Can't save project to Database", "Ok");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Error", "Can't Save Project in Database", "Ok");
                    }
                    //Go back to landing page
                    await Navigation.PopAsync();
                    return;
                }
                await DisplayAlert(AppResources.ASPTitlePopUpA, AppResources.ASPFormError, AppResources.OkWord);
            }
            catch (Exception error)
            {
                await DisplayAlert("Error", $"Cannot save project. Exception: {error}", "Ok");
            }
        }

        /// <summary>
        /// Casts the picker index directly to the enum, so the picker order must match the enum's
        /// underlying values.
        /// </summary>
        private ProjectStatuses GetProjectType()
        {
            return (ProjectStatuses)ProjectStatus.SelectedIndex;
        }

        /// <summary>
        /// Acts only on a "yes" answer and only for a loaded project (Id above 0). On success the
        /// page pops; on failure it stays open and shows an alert.
        /// </summary>
        private async void Button_DeleteProject(object sender, EventArgs e)
        {
            if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.APMessagePopUpB, AppResources.YesWord, AppResources.NoWord))
            {
                if (_knitProject.Id > 0)
                {
                    if (_IKnitProjectAPI.DeleteProjectById(_knitProject.Id))
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert("Database Error", "Can't delete project for now", "Ok");
                    }
                }
            }
        }

        private async void Button_NavigationBack(object sender, EventArgs e)
        {
            // Any difference between the controls and _knitProject's loaded values asks for
            // confirmation before leaving. Confirming pops the page without saving.
            if (_knitProject.ProjectName != ProjectName.Text ||
                _knitProject.HasMultiParts != Multiparts.IsToggled ||
                _knitProject.NeedleSize != NeedleSize.Text ||
                _knitProject.YarnDetails != YarnDetails.Text ||
                _knitProject.DyeLot != DyeLot.Text ||
                _knitProject.SecondCounterVisible != SecondCountSwitch.IsToggled ||
                _knitProject.StopwatchVisible != StopwatchSwitch.IsToggled ||
                (int)_knitProject.ProjectType != ProjectStatus.SelectedIndex)
            {
                //Unsaved change
                if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.ASPMessagePopUpB, AppResources.YesWord, AppResources.CancelWord))
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                // No change
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Hides the modal, then re-checks premium status so the ad container reflects any change
        /// since the page appeared.
        /// </summary>
        private async void Button_Close_Modal(object sender, EventArgs e)
        {
            Purchase_Modal_Container.IsVisible = false;
            var isSubActive = await _premiumHelper.IsUserPremium();
            AdsContainer.IsVisible = !isSubActive;
        }

        /// <summary>
        /// A free user who picks index 1 is set back to index 0 and shown the purchase modal.
        /// Resetting SelectedIndex fires this handler again, but index 0 passes through unchanged.
        /// </summary>
        private async void DropDown_Status_Change(object sender, EventArgs e)
        {
            var isUserPremium = (await _premiumHelper.IsUserPremium());
            var listStatusView = (Picker)sender;
            if (!isUserPremium && listStatusView.SelectedIndex == 1)
            {
                ProjectStatus.SelectedIndex = 0;
                Purchase_Modal_Container.IsVisible = true;
                _firebaseService?.LogEvent(FirebaseEvents.UserSawBuyPopUp);
            }
        }
    }
}
