namespace TestKnit.Models
{
    /// <summary>
    /// Models to represent the row count, including stopwatch and comments, tied to a project and a subproject
    /// </summary>
    public class KnitRowCount
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }//id of object for SQLite
        public int MainProjectId { get; set; }//link to projet id
        /// <summary>
        /// Zero is the shared value for a single-part project, so lookups must match both
        /// MainProjectId and SubProjectId.
        /// </summary>
        public int SubProjectId { get; set; }//link to subproject id. 0 if single part
        public int CurrentRowCount { get; set; }//row count that gets decreased and increased
        public int SecondCount { get; set; }//second counter 
        /// <summary>
        /// The step added or removed per tap; a zero value would leave the count unchanged.
        /// </summary>
        public int RowNudge { get; set; }//single (or other configured step) row increment and decrementor
        [SQLite.MaxLength(1000)]
        public string? UserComment { get; set; }//user notes, let them do whatever they want here
        public bool IsTimerActive { get; set; }//stopwatch status
        /// <summary>
        /// Kept as text, so resuming the stopwatch depends on parsing back exactly the format
        /// written here.
        /// </summary>
        public string? LastStopwatchValue { get; set; }//Last value displated by stopwatch
        public string? DateStopwatchStop { get; set; }//last date it's triggered.
        public bool StopwatchVisible { get; set; }//Toggle stopwatch default display
        public bool SecondCounterVisible { get; set; }//toggle default seconds coutner display
    }
}
