/*
 * Chooses the weekly or monthly period for IStatsDbApi.GetLockedRowStats.
 */
namespace TestKnit
{
    public enum FrequencyStats
    {
        Weekly,

        Monthly
    }
}
