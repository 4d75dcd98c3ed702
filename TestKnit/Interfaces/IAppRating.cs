using TestKnit.Models;

namespace TestKnit.Interfaces
{
    /// <summary>
    /// Usage tracking that decides when to show the rating prompt.
    /// </summary>
    public interface IAppRating
    {
        /// <summary>
        /// Get App Usage details like DateOfRegistration
        /// </summary>
        UsageDetails GetUsageDetails();

        /// <summary>
        /// Reset Days of usage
        /// </summary>
        bool ResetDaysOfUsage();

        void UpdateUsageDetails(UsageDetails usageDetails);
    }
}
