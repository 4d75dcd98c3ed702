/*
 * Persists the per-part row counter of a project and, through UpdateRowCountAndRowCountStats, the
 * statistics that StatsDbApi reads. A counter is one KnitRowCount row per main project and
 * sub-project pair, created on first request with the project's visibility settings. Each increase
 * is added both to the running total in MainStatRowCount row 1 and to today's RowStats row.
 */
using System;
using System.Linq;
using TestKnit.Classes;
using TestKnit.Models;

namespace TestKnit.Interfaces
{
    public class KnitRowCountAPI : KnitSuperApi, IKnitRowCountAPI
    {
        /// <summary>
        /// True when InsertOrReplace reports an affected row. Unlike
        /// UpdateRowCountAndRowCountStats, it leaves the statistics untouched.
        /// </summary>
        public bool UpdateRowCountInDB(KnitRowCount knitRowCount)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitRowCount>();
                    var result = conn.InsertOrReplace(knitRowCount);
                    if (result > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "UpdateRowCountInDB " + ex.Message);
                return false;
            }
        }

        public KnitRowCount GetOrCreateRowCountForProject(int mainProjectId, int subProjectId)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitRowCount>();
                    var result = conn.Table<KnitRowCount>().FirstOrDefault(x => x.MainProjectId == mainProjectId && x.SubProjectId == subProjectId);
                    conn.CreateTable<KnitProject>();
                    // First throws when the main project does not exist; the catch below then logs
                    // the stack trace rather than the message and returns null.
                    var project = conn.Table<KnitProject>().First(x => x.Id == mainProjectId);

                    if (result == null)
                    {
                        // If the pj is null should create a default pj
                        var rc = new KnitRowCount
                        {
                            RowNudge = 1, // Set 1 as default value
                            CurrentRowCount = 0, // zero as default,
                            MainProjectId = mainProjectId,
                            SubProjectId = subProjectId,
                            StopwatchVisible = project.StopwatchVisible == null ? true : project.StopwatchVisible.Value,
                            SecondCounterVisible = project.SecondCounterVisible == null ? true : project.SecondCounterVisible.Value,
                            IsTimerActive = false
                        };
                        if (conn.Insert(rc) > 0)
                        {
                            // Returns the last row of the table, taken to be the one just
                            // inserted, so it carries the Id the database assigned.
                            return conn.Table<KnitRowCount>().Last();
                        }
                    }
                    // For an existing counter, the visibility flags are refreshed from the
                    // project, with null meaning true. This changes only the returned object;
                    // nothing is saved here.
                    result.SecondCounterVisible = project.SecondCounterVisible == null ? true : project.SecondCounterVisible.Value;
                    result.StopwatchVisible = project.StopwatchVisible == null ? true : project.StopwatchVisible.Value;
                    return result;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetOrCreateRowCountForProject " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Saves the counter first; a failure there is only logged, and the statistics are still
        /// updated. Zero or negative increments leave the statistics unchanged, so lowering a
        /// counter never reduces the totals.
        /// </summary>
        public void UpdateRowCountAndRowCountStats(KnitRowCount knitRowCount, int newRowCountToAdd)
        {
            using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
            {
                try
                {
                    conn.CreateTable<KnitRowCount>();
                    conn.InsertOrReplace(knitRowCount);
                }
                catch (Exception ex)
                {
                    _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "UpdateRowCount2 " + ex.Message);
                }


                if (newRowCountToAdd > 0)
                {
                    // update mainstat
                    try
                    {
                        conn.CreateTable<MainStatRowCount>();
                        var mainStat = conn.Table<MainStatRowCount>().FirstOrDefault();
                        if (mainStat != null)
                        {
                            mainStat.Id = 1;
                            mainStat.RowCount += newRowCountToAdd;
                        }
                        else
                        {
                            mainStat = new MainStatRowCount
                            {
                                Id = 1,
                                RowCount = newRowCountToAdd
                            };
                        }
                        conn.InsertOrReplace(mainStat);
                    }
                    catch (Exception ex)
                    {
                        // Errors from either statistics update are rethrown to the caller, unlike
                        // the counter save above.
                        throw ex;
                    }

                    // update rowstats
                    try
                    {
                        conn.CreateTable<RowStats>();
                        var rowstatsrowcount = conn.Table<RowStats>().LastOrDefault();
                        var dt = DateTime.Now;
                        // Only the last RowStats row is compared with today, so each new day
                        // starts a fresh row. Adding 3 when today's row holds 12 makes it 15,
                        // while the first increase of a day inserts a new row holding 3.
                        if (rowstatsrowcount != null &&
                            rowstatsrowcount.DateYear == dt.Year &&
                            rowstatsrowcount.DateMonth == dt.Month &&
                            rowstatsrowcount.DateDay == dt.Day)
                        {
                            rowstatsrowcount.RowCount += newRowCountToAdd;
                            conn.InsertOrReplace(rowstatsrowcount);
                        }
                        else
                        {
                            rowstatsrowcount = new RowStats
                            {
                                RowCount = newRowCountToAdd,
                                DateYear = dt.Year,
                                DateMonth = dt.Month,
                                DateDay = dt.Day
                            };
                            conn.Insert(rowstatsrowcount);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }
    }
}
