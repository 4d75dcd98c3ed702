/*
 * Lets the user create a sub project (a part) under a main project, rename it, or delete it. Both
 * constructors run one shared setup and then pick a mode: add starts from an empty KnitSubProject
 * whose Id is 0, and edit loads the stored record by id. The save, delete and back handlers all
 * read the shared _knitSubProject. Its Id decides whether save inserts or updates, and every path
 * that finishes pops the page off the navigation stack.
 */
using TestKnit.Helpers;
using TestKnit.Interfaces;
using TestKnit.Models;
using TestKnit.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddOrEditSubProjectPage : ContentPage
    {
        private IKnitSubProjectAPI _knitSubProjectAPI;
        private PremiumHelper _premiumHelper;
        private int _mainProjectId { get; set; }
        private string _mainProjectName { get; set; }
        /// <summary>
        /// Holds the record being edited. An Id of 0 means a new record, and a positive Id means an
        /// existing one; the save and delete handlers branch on this.
        /// </summary>
        private KnitSubProject _knitSubProject { get; set; }

        #region constructor
        public AddOrEditSubProjectPage(int mainProjectId, string mainProjectName)
        {
            GeneralInitForAllConstructor(mainProjectId, mainProjectName);
            // Create
            _knitSubProject = new KnitSubProject();
            PageTitle.Text = AppResources.ASPTitleAdd;

            // hide delete button
            DeleteSubProjectButton.IsVisible = false;
        }

        public AddOrEditSubProjectPage(int mainProjectId, string mainProjectName, int subProjectId)
        {
            // Must run before anything touches PageTitle or the API, because it calls
            // InitializeComponent and creates _knitSubProjectAPI.
            GeneralInitForAllConstructor(mainProjectId, mainProjectName);
            // Edit
            PageTitle.Text = AppResources.ASPTitleEdit;

            // show delete button
            DeleteSubProjectButton.IsVisible = true;

            // This placeholder keeps MainProjectId and Id set even if the load below fails, so
            // save still updates and delete still targets subProjectId.
            _knitSubProject = new KnitSubProject()
            {
                MainProjectId = _mainProjectId,
                Id = subProjectId
            };

            var subProject = _knitSubProjectAPI.GetSubProjectById(subProjectId);
            if (subProject != null)
            {
                _knitSubProject = subProject;
                PartName.Text = subProject.PartName;
            }
            else
            {
                // The alert is not awaited because a constructor cannot await. PartName is left as
                // it was, and the placeholder stays in _knitSubProject.
                _ = DisplayAlert("Error", "Can't retrieve project from Database", "Ok");
            }
        }

        private void GeneralInitForAllConstructor(int mainProjectId, string mainProjectName)
        {
            InitializeComponent();

            DeviceDisplay.KeepScreenOn = true;
            NavigationPage.SetHasNavigationBar(this, false);

            // Sets the Android soft input mode to Resize, so the window resizes when the on-screen
            // keyboard opens.
            Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

            _mainProjectId = mainProjectId;
            _mainProjectName = mainProjectName;
            _knitSubProjectAPI = new KnitSubProjectAPI();
            _premiumHelper = new PremiumHelper();
        }
        #endregion

        #region overrides

        protected async override void OnAppearing()
        {
            // Ads are shown only when the premium check returns false. Otherwise AdsContainer
            // keeps the visibility it was given in XAML.
            if (!await _premiumHelper.IsUserPremium())
            {
                AdsContainer.IsVisible = true;
            }
        }
        #endregion

        #region Buttons

        // Save SUBPROJECT, Edit or create new one
        private async void Button_SaveSubProject(System.Object sender, System.EventArgs e)
        {
            // An empty or null name shows the form error and leaves the page open.
            if (PartName != null && !string.IsNullOrEmpty(PartName.Text))
            {
                // create new one
                if (_knitSubProject.Id == 0)
                {
                    // The new record is built only from the entry text and the main project id,
                    // and _knitSubProject is not updated.
                    var newSubProject = new KnitSubProject()
                    {
                        PartName = PartName.Text,
                        MainProjectId = _mainProjectId
                    };

                    if (!_knitSubProjectAPI.AddNewKnitSubProject(newSubProject))
                    {
                        await DisplayAlert("Database Error", "Can't add new Sub project to Database", "Ok");
                    }
                }
                // edit
                else if (_knitSubProject.Id > 0)
                {
                    _knitSubProject.PartName = PartName.Text;
                    if (!_knitSubProjectAPI.EditKnitSubProject(_knitSubProject))
                    {
                        await DisplayAlert("Database Error", "Can't save sub project to Database", "Ok");
                    }
                }
                else
                {
                    await DisplayAlert("Error", "Can't Save SubProject in Database", "Ok");
                }
                // Runs after any error alert is dismissed, so the page closes whether the database
                // call succeeded or failed.
                await Navigation.PopAsync();
            }
            else
            {   // form error if empty
                await DisplayAlert(AppResources.ASPTitlePopUpA, AppResources.ASPFormError, AppResources.OkWord);
            }
        }

        // Delete SUBPROJECT
        private async void Button_DeleteSubProject(System.Object sender, System.EventArgs e)
        {
            // The confirmation is shown first. The Id check then stops a record that was never
            // saved from being deleted.
            if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.ASPMessagePopUpA, AppResources.YesWord, AppResources.NoWord) && _knitSubProject.Id > 0)
            {
                if (!_knitSubProjectAPI.DeleteSubProjectById(_knitSubProject.MainProjectId, _knitSubProject.Id))
                {
                    await DisplayAlert("Database Error", "Can't delete part for now", "Ok");
                }
                await Navigation.PopAsync();
            }
        }

        // NAV : Back btn
        private async void Button_NavigationBack(object sender, System.EventArgs e)
        {
            // if there is unsaved Data
            if (_knitSubProject.PartName != PartName.Text)
            {
                // Runs only when the entry differs from the stored name; for example, stored
                // "Sleeve" and typed "Sleeves". Choosing cancel keeps the page open with the edit
                // still in place.
                if (await DisplayAlert(AppResources.ASPTitlePopUpB, AppResources.ASPMessagePopUpB, AppResources.YesWord, AppResources.CancelWord))
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();
            }
        }
        #endregion

    }
}
