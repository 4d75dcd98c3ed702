/*
 * Stores knitting projects in the local SQLite database and maps them to and from
 * KnitProjectViewModel. A project row can own several KnitSubProject and KnitRowCount rows, linked
 * through MainProjectId. A project without multiple parts gets one sub-project when it is added,
 * and GetDefaultSubProjectId later finds that one. Each method opens its own connection and
 * creates the tables it uses if they are missing. On an exception it logs to the analytics service
 * and, where it returns a value, falls back to false, null, 0 or the partial result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestKnit.Classes;
using TestKnit.Models;
using TestKnit.Resources;
using TestKnit.ViewModels;

namespace TestKnit.Interfaces
{
    public class KnitProjectAPI : KnitSuperApi, IKnitProjectAPI
    {
        /// <summary>
        /// Visibility flags left null in the view model are stored as true. Creating the
        /// sub-project uses knitProject.Id, which Insert fills in from the new row, so that step
        /// must come after the insert. The method's result then depends on the sub-project insert.
        /// </summary>
        public bool AddNewKnitProject(KnitProjectViewModel knitProjectVm)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    var knitProject = new KnitProject
                    {
                        DyeLot = knitProjectVm.DyeLot,
                        HasMultiParts = knitProjectVm.HasMultiParts,
                        NeedleSize = knitProjectVm.NeedleSize,
                        ProjectName = knitProjectVm.ProjectName,
                        YarnDetails = knitProjectVm.YarnDetails,
                        StopwatchVisible = knitProjectVm.StopwatchVisible == null ? true : knitProjectVm.StopwatchVisible,
                        SecondCounterVisible = knitProjectVm.SecondCounterVisible == null ? true : knitProjectVm.SecondCounterVisible,
                        ProjectType = (int)knitProjectVm.ProjectType
                    };
                    conn.CreateTable<KnitProject>();
                    if (conn.Insert(knitProject) > 0)
                    {
                        if (!knitProject.HasMultiParts)
                        {
                            conn.CreateTable<KnitSubProject>();
                            var subProject = new KnitSubProject
                            {
                                MainProjectId = knitProject.Id,
                                PartName = "Main Part"
                            };
                            return conn.Insert(subProject) > 0;
                        }
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception newEx)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "AddNewKnitProject " + newEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Overwrites, or inserts if absent, the whole row with this Id from the view model. Unlike
        /// AddNewKnitProject, it copies the visibility flags as they are, null included.
        /// </summary>
        public bool EditKnitProject(KnitProjectViewModel knitProjectVm)
        {
            try
            {
                var knitProject = new KnitProject
                {
                    Id = knitProjectVm.Id,
                    DyeLot = knitProjectVm.DyeLot,
                    HasMultiParts = knitProjectVm.HasMultiParts,
                    NeedleSize = knitProjectVm.NeedleSize,
                    ProjectName = knitProjectVm.ProjectName,
                    YarnDetails = knitProjectVm.YarnDetails,
                    SecondCounterVisible = knitProjectVm.SecondCounterVisible,
                    StopwatchVisible = knitProjectVm.StopwatchVisible,
                    ProjectType = (int)knitProjectVm.ProjectType,
                    IsPinned = knitProjectVm.IsPinned
                };

                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitProject>();
                    if (conn.InsertOrReplace(knitProject) > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception newEx)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "EditKnitProject " + newEx.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns projects of the requested type, pinned ones first and then by descending Id.
        /// Only Id, name, multipart flag and pin state are filled in. An exception partway through
        /// the loop leaves the list holding the projects added so far.
        /// </summary>
        public List<KnitProjectViewModel> GetAllProjects(ProjectStatuses type)
        {
            var kpviewModels = new List<KnitProjectViewModel>();
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitProject>();

                    var sortedProjects = conn.Table<KnitProject>().OrderByDescending(x => x.IsPinned).ThenByDescending(x => x.Id).ToList();
                    if(sortedProjects.Any())
                    {
                        var allProj = sortedProjects.Where(x => x.ProjectType == (int)type).ToList();
                        if (allProj.Any())
                        {
                            foreach (var proj in allProj)
                            {
                                var viewModel = new KnitProjectViewModel
                                {
                                    Id = proj.Id,
                                    ProjectName = proj.ProjectName,
                                    HasMultiParts = proj.HasMultiParts,
                                    IsPinned = proj.IsPinned
                                };
                                if (viewModel.HasMultiParts)
                                {
                                    // Opens a second connection through
                                    // GetSubProjectCountForProject while this one is still open. A
                                    // count of 1 or less uses the singular label, so 3 parts read
                                    // as the count plus the plural label.
                                    viewModel.CountSubProject = GetSubProjectCountForProject(proj.Id);
                                    var mult = viewModel.CountSubProject > 1 ? AppResources.MPMultipartsLabel: AppResources.MPMultipartLabel;
                                    viewModel.MultipartLabel = viewModel.CountSubProject + " " + mult;
                                }
                                kpviewModels.Add(viewModel);
                            }
                        }
                    }
                }
            }
            catch (Exception newEx)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetAllProjects " + newEx.Message);
            }
            return kpviewModels;
        }

        public KnitProject GetProjectById(int projectId)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitProject>();
                    // Null when no project has this Id.
                    return conn.Table<KnitProject>().Where(x => x.Id == projectId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetProjectById " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Deletes the project, then its sub-projects, then its row counters, each as a separate
        /// statement with no transaction. A failure after the first delete leaves the earlier
        /// deletions in place and returns false. Deleting an Id that does not exist still returns
        /// true.
        /// </summary>
        public bool DeleteProjectById(int id)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitProject>();
                    conn.Delete<KnitProject>(id);
                    conn.CreateTable<KnitSubProject>();
                    conn.Execute("DELETE FROM KnitSubProject WHERE MainProjectId = ?", id);
                    conn.CreateTable<KnitRowCount>();
                    conn.Execute("DELETE FROM KnitRowCount WHERE MainProjectId = ?", id);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "DeleteProjectById " + ex.Message);
                return false;
            }
        }

        public int GetSubProjectCountForProject(int id)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitSubProject>();
                    return conn.Table<KnitSubProject>().Where(x => x.MainProjectId == id).Count();
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetSubProjectCountForProject " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Flips IsPinned on the stored project and writes it back; GetAllProjects uses that flag
        /// as its first sort key.
        /// </summary>
        public void SwitchPinProperty(int id)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitProject>();
                    var pj = conn.Table<KnitProject>().Where(x => x.Id == id).FirstOrDefault();
                    if(pj != null)
                    {
                        pj.IsPinned = !pj.IsPinned;
                    }
                    conn.InsertOrReplace(pj);
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetSubProjectCountForProject " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the Id of the first sub-project the query yields for the project; for a
        /// single-part project, that is its one sub-project. A result of 0 means none exists or the
        /// lookup failed.
        /// </summary>
        public int GetDefaultSubProjectId(int id)
        {
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitSubProject>();
                    return conn.Table<KnitSubProject>().Where(x => x.MainProjectId == id).Select(x => x.Id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetDefaultSubProjectId " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Exposes the base lookup unchanged through this class.
        /// </summary>
        public override KnitSubProject GetSubProjectById(int subProjectId)
        {
            return base.GetSubProjectById(subProjectId);
        }
    }
}
