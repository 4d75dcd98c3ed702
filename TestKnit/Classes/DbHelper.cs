using SQLite;
using TestKnit.Interfaces;
using TestKnit.Models;
using Xamarin.Forms;

namespace TestKnit.Classes
{
    /// <summary>
    /// Helper for SQLite database operations.
    /// All tables (KnitProject, KnitSubProject, KnitRowCount, MainStatRowCount, RowStats, UsageDetails and UserSettings)
    /// are kept in the local database file.
    /// </summary>
    public class DbHelper : IDbHelper
    {
        /// <summary>
        /// Delete all projects, subprojects, row counts, statistics and settings. Called from Settings page.
        /// </summary>
        public void ClearAllDatabase()
        {
            // The second argument makes the connection store DateTime values as ticks.
            using (var conn = new SQLiteConnection(App._ddbLocation, true))
            {
                try
                {
                    // Creating first means DropTable cannot fail on a missing table; clearing
                    // SQLITE_SEQUENCE then restarts ids at 1.
                    conn.CreateTable<KnitProject>();
                    conn.DropTable<KnitProject>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'KnitProject';");
                }
                catch { }
                // Each table sits in its own try, so one failure does not stop the others from
                // being cleared.
                try
                {
                    conn.CreateTable<KnitSubProject>();
                    conn.DropTable<KnitSubProject>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'KnitSubProject';");
                }
                catch { }
                try
                {
                    conn.CreateTable<KnitRowCount>();
                    conn.DropTable<KnitRowCount>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'KnitRowCount';");
                }
                catch { }
                try
                {
                    conn.CreateTable<UsageDetails>();
                    conn.DropTable<UsageDetails>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'UsageDetails';");
                }
                catch { }
                try
                {
                    conn.CreateTable<UserSettings>();
                    conn.DropTable<UserSettings>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'UserSettings';");
                }
                catch { }
                try
                {
                    conn.CreateTable<MainStatRowCount>();
                    conn.DropTable<MainStatRowCount>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'MainStatRowCount';");
                }
                catch { }
                try
                {
                    conn.CreateTable<RowStats>();
                    conn.DropTable<RowStats>();
                    conn.Execute("DELETE FROM SQLITE_SEQUENCE WHERE NAME = 'RowStats';");
                }
                catch { }
            }
        }
        /// <summary>
        /// We save the bool flag for dark mode enabled to desk in SQLite, for use on startup in the App.cs file.
        /// </summary>
        /// <param name="userSettings"></param>
        /// <returns></returns>
        public bool CreateOrUpdateThemeMode(UserSettings userSettings)
        {
            using (SQLiteConnection conn = new SQLiteConnection(App._ddbLocation, true))
            {
                // Pinning Id to 1 makes InsertOrReplace overwrite the single settings row instead
                // of adding new ones.
                userSettings.Id = 1;
                conn.CreateTable<UserSettings>();
                // Returns true when at least one row was written.
                int rowCount = conn.InsertOrReplace(userSettings);
                return rowCount > 0;
            }
        }
        /// <summary>
        /// Does the user have the theme display set to dark, from the settings page, or else from the phone theme.
        /// </summary>
        /// <returns></returns>
        public bool? IsDarkThemeOn()
        {
            using (var conn = new SQLiteConnection(App._ddbLocation, true))
            {
                // Creating the table first lets the read run on a fresh install without throwing.
                conn.CreateTable<UserSettings>();
                var settings = conn.Table<UserSettings>().FirstOrDefault();
                if (settings != null && settings.DarkMode != null)
                {
                    return settings.DarkMode;
                }
                else if (Constants.DarkModeIsEnableOnPhone == null && Application.Current.RequestedTheme == OSAppTheme.Dark)
                {
                    Constants.DarkModeIsEnableOnPhone = true;
                }
                return Constants.DarkModeIsEnableOnPhone;
            }
        }
    }
}
