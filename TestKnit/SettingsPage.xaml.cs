/*
 * Runs the settings screen. It shows the stored dark-mode choice on the switch, saves a changed
 * choice and applies it to the whole app, asks before clearing all databases, and opens the shell
 * flyout from the menu button. All of this goes through one DbHelper.
 */
using System;
using TestKnit.Classes;
using TestKnit.Interfaces;
using TestKnit.Models;
using TestKnit.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        private readonly IDbHelper _dbHelper;

        public SettingsPage()
        {
            InitializeComponent();
            DeviceDisplay.KeepScreenOn = true;
            NavigationPage.SetHasNavigationBar(this, false);
            _dbHelper = new DbHelper();
        }

        protected override void OnAppearing()
        {
            // Comparing with true makes any result but true show the switch off.
            DarkModeSwitch.IsToggled = _dbHelper.IsDarkThemeOn() == true;
        }

        private void Switch_DarkMode(object sender, ToggledEventArgs e)
        {
            // Showing the stored choice toggles the switch too; only a change is saved.
            if (e.Value == _dbHelper.IsDarkThemeOn()) return;

            _dbHelper.CreateOrUpdateThemeMode(new UserSettings { DarkMode = e.Value });
            // UserAppTheme overrides the phone's theme app-wide, so SetAppThemeColor values on
            // every page switch at once.
            Application.Current.UserAppTheme = e.Value ? OSAppTheme.Dark : OSAppTheme.Light;
        }

        private async void Button_DeleteAllData(object sender, EventArgs e)
        {
            if (await DisplayAlert(AppResources.ConfirmationWord, AppResources.SettingsDeleteAllDbs, AppResources.YesWord, AppResources.NoWord))
            {
                _dbHelper.ClearAllDatabase();
            }
        }

        private void Button_Menu(object sender, EventArgs e)
        {
            Shell.Current.FlyoutIsPresented = true;
        }
    }
}
