namespace TestKnit.Models
{
    /// <summary>
    /// represent the lifetime row count of the device
    /// </summary>
    public class MainStatRowCount
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Only ever one running total is meant; Id is still auto-incremented like the other
        /// tables.
        /// </summary>
        public int RowCount { get; set; }//always increasing!
    }
}
