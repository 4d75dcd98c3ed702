/*
 * Stores knit sub-projects in the local SQLite database at App._ddbLocation, opening a new
 * connection for each call and running CreateTable first so the table exists even on first use.
 * GetAllSubProjects builds view models for one main project and calls
 * GetRowCountValueForSubProject for each item, which opens its own connection to read the
 * KnitRowCount table. Deleting a sub-project also removes its KnitRowCount rows. Each method
 * except GetSubProjectById catches exceptions, logs them through _firebaseService as
 * Error_Operation with the method name, and returns an empty list, false or 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestKnit.Classes;
using TestKnit.Models;
using TestKnit.Resources;

namespace TestKnit.Interfaces
{
    public class KnitSubProjectAPI : KnitSuperApi, IKnitSubProjectAPI
    {
        /// <summary>
        /// Returns the sub-projects newest first (highest Id first), or an empty list when there
        /// are none; each item costs one more connection and a full read of KnitRowCount to get its
        /// count.
        /// </summary>
        public List<ViewModels.KnitSubProjectViewModel> GetAllSubProjects(int mainProjectId)
        {
            var subProjectList = new List<ViewModels.KnitSubProjectViewModel>();
            try
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(App._ddbLocation))
                {
                    //We want to fetch only the Sub-projects for the Main Projects
                    conn.CreateTable<KnitSubProject>();
                    var subProjects = conn.Table<KnitSubProject>().Where(x => x.MainProjectId == mainProjectId).OrderByDescending(x => x.Id).ToList();
                    if (subProjects != null && subProjects.Any())
                    {
                        foreach (var subProjectItem in subProjects)
                        {
                            var vmItem = new ViewModels.KnitSubProjectViewModel()
                            {
                                Id = subProjectItem.Id,
                                PartName = subProjectItem.PartName,
                                CurrentRowCountValue = this.GetRowCountValueForSubProject(mainProjectId, subProjectItem.Id)
                            };
                            //Set Formatted Text
                            string rowText = vmItem.CurrentRowCountValue > 1 ? AppResources.SPRows : AppResources.SPRow;
                            // Plural text is used only above 1, so 0 and 1 both take the singular:
                            // 0 gives "0 " plus SPRow, 3 gives "3 " plus SPRows.
                            vmItem.CurrentRowCountValueFormatted = vmItem.CurrentRowCountValue + " " + rowText;
                            subProjectList.Add(vmItem);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The list lives outside the try, so items added before a failure are still
                // returned as a partial list.
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, $"GetAllSubProjects {ex.Message}");
            }

            return subProjectList;
        }

        /// <summary>
        /// Insert returns the number of rows written, so true means the new row was stored.
        /// </summary>
        public bool AddNewKnitSubProject(KnitSubProject knitSubProject)
        {
            try
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(App._ddbLocation))
                {
                    conn.CreateTable<KnitSubProject>();
                    var rowsAdded = conn.Insert(knitSubProject);
                    return rowsAdded > 0;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, $"AddNewKnitSubProject {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// InsertOrReplace matches on the primary key: a row with the same key is replaced,
        /// otherwise the object is inserted as a new row.
        /// </summary>
        public bool EditKnitSubProject(KnitSubProject knitSubProject)
        {
            try
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(App._ddbLocation))
                {
                    conn.CreateTable<KnitSubProject>();
                    var rowsAdded = conn.InsertOrReplace(knitSubProject);
                    return rowsAdded > 0;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, $"EditKnitSubProject {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Returns true even when no row matched, since neither delete count is checked; the two
        /// deletes run separately, so if the second fails the sub-project is already gone while the
        /// method returns false.
        /// </summary>
        public bool DeleteSubProjectById(int mainProjectId, int subProjectId)
        {
            try
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(App._ddbLocation))
                {
                    conn.CreateTable<KnitSubProject>();
                    conn.Delete<KnitSubProject>(subProjectId);
                    //Delete from KnitRowCount
                    conn.CreateTable<KnitRowCount>();
                    // The values bind in order to the two placeholders, main project id first,
                    // then sub-project id.
                    conn.Execute("DELETE FROM KnitRowCount WHERE MainProjectId = ? AND SubProjectId = ?", mainProjectId, subProjectId);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, $"DeleteSubProjectById {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Gives the stored CurrentRowCount for the main and sub-project pair, or 0 when no record
        /// exists or the read fails.
        /// </summary>
        public int GetRowCountValueForSubProject(int mainProjectId, int subProjectId)
        {
            try
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(App._ddbLocation))
                {
                    conn.CreateTable<KnitRowCount>();
                    // ToList runs the query here, so the filter below works in memory over every
                    // row count record.
                    var query = conn.Table<KnitRowCount>().ToList();
                    // FirstOrDefault yields the default 0 when nothing matches, so a sub-project
                    // with no saved count shows as 0 rows.
                    var currentRowCount = query.Where(x => x.SubProjectId == subProjectId && x.MainProjectId == mainProjectId).Select(x => x.CurrentRowCount).FirstOrDefault();
                    return currentRowCount;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, $"GetRowCountValueForSubProject {ex.Message}");
                return 0;
            }
        }

        /// <summary>
        /// Calls the KnitSuperApi version unchanged; unlike the other members it has no catch of
        /// its own.
        /// </summary>
        public override KnitSubProject GetSubProjectById(int subProjectId)
        {
            return base.GetSubProjectById(subProjectId);
        }
    }
}
