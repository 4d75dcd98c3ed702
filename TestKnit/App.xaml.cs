/*
 * Starts the app with an AppShell as its main page; the constructor given a database location
 * stores it in a static field and applies any saved light or dark theme first.
 */
using TestKnit.Classes;
using TestKnit.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TestKnit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public static string _ddbLocation = string.Empty;
        private readonly IDbHelper _dbHelper;

        /// <summary>
        /// Leaves _dbHelper null and applies no saved theme.
        /// </summary>
        public App()
        {
            InitializeComponent();

            MainPage = new AppShell();
        }

        public App(string ddbLocation)
        {
            _ddbLocation = ddbLocation;
            _dbHelper = new DbHelper();

            // Null leaves the theme unchanged; true picks dark, false light.
            var isDarkOn = _dbHelper.IsDarkThemeOn();
            // usuario ja ativou o modo dark
            if (isDarkOn != null)
                Current.UserAppTheme = isDarkOn.Value ? OSAppTheme.Dark : OSAppTheme.Light;



            // Comes after the theme is set, so the shell is built under it.
            InitializeComponent();

            MainPage = new AppShell();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
