/*
 * Contract for the sub-projects of one main project: listing, adding, editing, deleting and
 * reading each one's current row count.
 */
using System.Collections.Generic;
using TestKnit.Models;
using TestKnit.ViewModels;

namespace TestKnit.Interfaces
{
    public interface IKnitSubProjectAPI
    {
        List<KnitSubProjectViewModel> GetAllSubProjects(int mainProjectId);

        int GetRowCountValueForSubProject(int mainProjectId, int subProjectId);

        bool AddNewKnitSubProject(KnitSubProject newSubProject);

        bool EditKnitSubProject(KnitSubProject knitSubProject);

        /// <summary>
        /// Takes both ids because row count records are stored per main and sub-project pair.
        /// </summary>
        bool DeleteSubProjectById(int mainProjectId, int subProjectId);

        KnitSubProject GetSubProjectById(int subProjectId);
    }
}
