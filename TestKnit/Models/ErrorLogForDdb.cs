namespace TestKnit.Models
{
    /// <summary>
    /// Represents an exception encountered that we had to recover from on the user device.
    /// This gets sent to firebase on every occurence for analytical purposes.
    /// </summary>
    public class ErrorLogForDdb
    {

        /// <summary>
        /// Both fields are nullable, so a log entry may be posted with either part missing.
        /// </summary>
        public string? ErrorName { get; set; }
        public string? ErrorDetails { get; set; }
    }
}
