/*
 * Reads row-count statistics from the local SQLite database and turns them into bar-chart view
 * models. The running total is a single MainStatRowCount row with Id 1, and per-day counts are
 * RowStats rows keyed by year, month and day; UpdateRowCountAndRowCountStats in KnitRowCountAPI
 * writes both. The weekly path gathers 14 daily values and the monthly path 12 summed months,
 * newest first. CreateViewModelsFromResults then scales each bar against the largest value and
 * labels it through SetRowStatsLabelName. Each database read opens its own connection and creates
 * its table first, so an empty database gives zeros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestKnit.Interfaces;
using TestKnit.Models;
using TestKnit.Resources;
using TestKnit.ViewModels;

namespace TestKnit.Classes
{
    public class StatsDbApi : IStatsDbApi
    {
        /// <summary>
        /// Returns the stored total, or 0 when the table has no row yet. Unlike
        /// GetSumCurrentRowCounts, it does not catch exceptions.
        /// </summary>
        public int GetMainRowCount()
        {
            using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
            {
                conn.CreateTable<MainStatRowCount>();
                var mainStat = conn.Table<MainStatRowCount>().FirstOrDefault();
                return mainStat?.RowCount ?? 0;
            }
        }

        /// <summary>
        /// Recomputes the total from every KnitRowCount.CurrentRowCount and overwrites row Id 1 of
        /// MainStatRowCount with it, which brings the stored total back in line with the counters.
        /// </summary>
        public int GetSumCurrentRowCounts()
        {
            using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
            {
                try
                {
                    conn.CreateTable<KnitRowCount>();
                    var rowCounts = conn.Table<KnitRowCount>().ToList();
                    if (rowCounts != null && rowCounts.Any())
                    {
                        var globalRowCount = rowCounts.Sum(x => x.CurrentRowCount);
                        var mainRowCount = new MainStatRowCount
                        {
                            Id = 1,
                            RowCount = globalRowCount
                        };
                        conn.CreateTable<MainStatRowCount>();
                        conn.InsertOrReplace(mainRowCount);
                        return globalRowCount;
                    }
                }
                catch 
                {
                }
            }
            // Reached when there are no counters or when a step failed, since the catch above
            // swallows the error; in both cases the stored total is left unchanged.
            return 0;
        }

        public List<RowStatsViewModel> GetMonthlyRowStats(double screenWidth)
        {
            var results = Get12LastMonthlyStats();
            return CreateViewModelsFromResults(FrequencyStats.Monthly, results, screenWidth);
        }

        public List<RowStatsViewModel> GetWeeklyRowStats(double screenWidth)
        {
            var results = Get14LastWeeklyStats();
            return CreateViewModelsFromResults(FrequencyStats.Weekly, results, screenWidth);
        }

        /// <summary>
        /// Builds placeholder bars that stand in for real statistics: 14 for weekly and 12 for any
        /// other frequency. Each has a fixed width of 175 and font size 16, a label computed as for
        /// real data, and text made of a fixed character followed by the buy-button resource text.
        /// </summary>
        public List<RowStatsViewModel> GetLockedRowStats(FrequencyStats frequency)
        {
            var rowStats = new List<RowStatsViewModel>();
            var length = frequency == FrequencyStats.Weekly ? 14 : 12;

            for(int i = 0; i < length; i++)
            {
                rowStats.Add(new RowStatsViewModel
                {
                    LabelName = SetRowStatsLabelName(frequency, i, i > 7),
                    RowCount = "\U000F033E" + " " + AppResources.MPBuyButton,
                    StatsCellWidth = 175,
                    FontSize = 16
                });
            }
            return rowStats;
        }

        /// <summary>
        /// Expects results ordered newest first, with index 0 being the current day or month. The
        /// list must not be empty, since First throws on an empty list; both callers always pass 14
        /// or 12 entries. Bars from index 8 onward get a day.month label instead of a weekday name.
        /// </summary>
        List<RowStatsViewModel> CreateViewModelsFromResults(FrequencyStats frequency, List<RowStats> results, double screenWidth)
        {
            var statsList = new List<RowStatsViewModel>();
            int width = (int)screenWidth;
            var maxRowCount = results.OrderByDescending(x => x.RowCount).First().RowCount;
            int index = 0;
            foreach (var r in results)
            {
                var vm = new RowStatsViewModel
                {
                    RowCount = r.RowCount.ToString(),
                    StatsCellWidth = GetWidthCell(width, maxRowCount, r.RowCount),
                    LabelName = SetRowStatsLabelName(frequency, index, index > 7)
                };

                // Counts of zero or less get a separate background colour on top of the fixed 40
                // width from GetWidthCell.
                if (r.RowCount <= 0)
                    vm.BgColor = "#939598";

                statsList.Add(vm);
                index++;
            }
            return statsList;
        }

        /// <summary>
        /// Weekly index 0 is always the today label. Other weekly indexes map to the date that many
        /// days back, shown as day.month (for example 3.11) when hideDayOfWeek is set and as a
        /// weekday name otherwise. Monthly indexes map to the name of the month that many months
        /// back, so index 2 in March gives January.
        /// </summary>
        string SetRowStatsLabelName(FrequencyStats frequency, int iteration, bool hideDayOfWeek = false)
        {
            if (frequency == FrequencyStats.Weekly && iteration == 0)
            {
                return AppResources.TodayLabel;
            }

            DateTime dt = DateTime.Now;

            if (frequency == FrequencyStats.Weekly)
            {
                var newDate = dt.AddDays(iteration * -1);
                if(hideDayOfWeek)
                {
                    return newDate.Day + "." + newDate.Month;
                }

                switch (newDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        return AppResources.MondayLabel;
                    case DayOfWeek.Tuesday:
                        return AppResources.TuesdayLabel;
                    case DayOfWeek.Wednesday:
                        return AppResources.WednesdayLabel;
                    case DayOfWeek.Thursday:
                        return AppResources.ThursdayLabel;
                    case DayOfWeek.Friday:
                        return AppResources.FridayLabel;
                    case DayOfWeek.Saturday:
                        return AppResources.SaturdayLabel;
                    case DayOfWeek.Sunday:
                        return AppResources.SundayLabel;
                    default:
                        break;
                }
            }

            var month = dt.AddMonths(iteration * -1).Month;
            switch (month)
            {
                case 1:
                    return AppResources.JanuaryLabel;
                case 2:
                    return AppResources.FebruaryLabel;
                case 3:
                    return AppResources.MarchLabel;
                case 4:
                    return AppResources.AprilLabel;
                case 5:
                    return AppResources.MayLabel;
                case 6:
                    return AppResources.JuneLabel;
                case 7:
                    return AppResources.JulyLabel;
                case 8:
                    return AppResources.AugustLabel;
                case 9:
                    return AppResources.SeptemberLabel;
                case 10:
                    return AppResources.OctoberLabel;
                case 11:
                    return AppResources.NovemberLabel;
                case 12:
                    return AppResources.DecemberLabel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Scales a bar linearly to its share of the largest count. With maxWidth 300 and a largest
        /// count of 50, a count of 25 gives 150, and a count of 5 gives 30, which is raised to the
        /// 60 minimum. Counts of zero or less get 40. The division runs only when rowCount is
        /// positive, so maxRowCount is positive there too.
        /// </summary>
        int GetWidthCell(int maxWidth, int maxRowCount, int rowCount)
        {
            if (rowCount == maxRowCount && rowCount > 0)
            {
                return maxWidth;
            }
            else if (rowCount > 0)
            {
                var tempCalc = ((float)rowCount / maxRowCount) * maxWidth;
                return tempCalc < 60 ? 60 : (int)tempCalc;
            }
            return 40;
        }

        /// <summary>
        /// Gets today and the 13 days before it, newest first. If several RowStats rows share a
        /// date, only the last one returned counts; a day with no row gives 0.
        /// </summary>
        List<RowStats> Get14LastWeeklyStats()
        {
            DateTime dt = DateTime.Now;
            var results = new List<RowStats>();
            using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
            {
                conn.CreateTable<RowStats>();

                for (int i = 0; i < 14; i++)
                {
                    var newDate = dt.AddDays(i * -1);
                    var result = conn.Table<RowStats>().Where(x => x.DateYear == newDate.Year &&
                                                                    x.DateMonth == newDate.Month &&
                                                                    x.DateDay == newDate.Day)
                                                                    .LastOrDefault()
                                                                    ?.RowCount ?? 0;
                    var rs = new RowStats
                    {
                        RowCount = result
                    };
                    results.Add(rs);
                }
            }
            return results;
        }

        /// <summary>
        /// Gets the current month and the 11 before it, newest first. Each entry is the sum of
        /// every RowStats row in that year and month, or 0 when there are none. AddMonths carries
        /// the year across January, so in February index 2 is December of the previous year.
        /// </summary>
        List<RowStats> Get12LastMonthlyStats()
        {
            DateTime dt = DateTime.Now;
            var results = new List<RowStats>();
            using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
            {
                conn.CreateTable<RowStats>();

                for (int i = 0; i < 12; i++)
                {
                    var newDate = dt.AddMonths(i * -1);
                    var globalCount = 0;
                    var rs = conn.Table<RowStats>().Where(x => x.DateYear == newDate.Year &&
                                                                    x.DateMonth == newDate.Month);
                    
                    var result = rs.ToList();
                    if (result != null && result.Any())
                    {
                        globalCount = result.Sum(x => x.RowCount);
                    }
                    results.Add(new RowStats { RowCount = globalCount });
                }
                return results;
            }
        }
    }
}
