/*
 * Contract for row count statistics: overall totals, weekly and monthly view models sized to a
 * screen width, and locked stats by frequency.
 */
using System.Collections.Generic;
using TestKnit.ViewModels;

namespace TestKnit.Interfaces
{
    public interface IStatsDbApi
    {
        int GetMainRowCount();

        int GetSumCurrentRowCounts();

        List<RowStatsViewModel> GetWeeklyRowStats(double screenWidth);

        List<RowStatsViewModel> GetMonthlyRowStats(double screenWidth);

        List<RowStatsViewModel> GetLockedRowStats(FrequencyStats frequency);
    }
}
