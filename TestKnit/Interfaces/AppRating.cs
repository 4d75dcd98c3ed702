/*
 * Keeps the app-rating usage record: a single UsageDetails row with Id 1, whose UsageCount starts
 * at 4 and whose HasAlreadyRated flag starts false. Callers can read it, reset it to those
 * defaults, or count it down by one per call.
 */
using TestKnit.Models;

namespace TestKnit.Interfaces
{
    public class AppRating : IAppRating
    {
        const int UsageDetailId = 1;
        public UsageDetails GetUsageDetails()
        {
            var usageDetailsDefault = new UsageDetails
            {
                Id = UsageDetailId,
                UsageCount = 4,
                HasAlreadyRated = false
            };
            try
            {
                using(var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    // First throws when row 1 is missing, and that is how the default row gets
                    // created: the inner catch writes it and returns it. The outer catch returns
                    // the default without saving it.
                    try
                    {
                        conn.CreateTable<UsageDetails>();
                        return conn.Table<UsageDetails>().First(x => x.Id == UsageDetailId);
                    }
                    catch
                    {
                        conn.InsertOrReplace(usageDetailsDefault);
                        return usageDetailsDefault;
                    }
                }
            }
            catch
            {
                return usageDetailsDefault;
            }
        }

        /// <summary>
        /// Returns true only when InsertOrReplace reports an affected row, and false on any error.
        /// </summary>
        public bool ResetDaysOfUsage()
        {
            try
            {
                var usageDetails = new UsageDetails
                {
                    UsageCount = 4,
                    HasAlreadyRated = false,
                    Id = UsageDetailId
                };
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<UsageDetails>();
                    var appRes = conn.InsertOrReplace(usageDetails);
                    if (appRes > 0)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Decrements the caller's own object before saving it, with no lower bound, and lets
        /// database errors reach the caller.
        /// </summary>
        public void UpdateUsageDetails(UsageDetails usageDetails)
        {
            using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
            {
                conn.CreateTable<UsageDetails>();
                usageDetails.UsageCount -= 1;
                conn.InsertOrReplace(usageDetails);
            }
        }
    }
}
