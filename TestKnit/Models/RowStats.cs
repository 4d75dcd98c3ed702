using SQLite;

namespace TestKnit.Models
{
    /// <summary>
    /// Model to represent the Round Count Stats to create the R.C charts for the stat page
    /// </summary>
    public class RowStats
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int RowCount { get; set; }
        /// <summary>
        /// The date is split into parts so rows can be grouped by week or month without parsing
        /// dates.
        /// </summary>
        public int DateYear { get; set; }
        public int DateMonth { get; set; }
        public int DateDay { get; set; }
    }
}
