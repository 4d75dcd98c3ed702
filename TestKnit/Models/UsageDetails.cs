using SQLite;

namespace TestKnit.Models
{
    /// <summary>
    /// Model to keep track of how many times a user starts the app. 
    /// After a certain number of time, ask to leave a review.
    /// </summary>
    public class UsageDetails
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Compared against a threshold elsewhere to decide when to ask for a review.
        /// </summary>
        public int UsageCount { get; set; }//alway increasing
        public bool HasAlreadyRated { get; set; }
    }
}
