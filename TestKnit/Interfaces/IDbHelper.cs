/*
 * Contract for clearing the local database and reading or saving the theme mode.
 */
using TestKnit.Models;

namespace TestKnit.Interfaces
{
    public interface IDbHelper
    {
        void ClearAllDatabase();

        bool? IsDarkThemeOn();

        bool CreateOrUpdateThemeMode(UserSettings userSettings);
    }
}
