namespace TestKnit.Models
{
    /// <summary>
    /// Presently only represents the dark mode selection, but can be expanded as more settings to change are needed!
    /// </summary>
    public class UserSettings
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Null means no explicit choice, so IsDarkThemeOn falls back to the phone theme.
        /// </summary>
        public bool? DarkMode { get; set; }
    }
}
