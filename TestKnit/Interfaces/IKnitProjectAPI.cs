/*
 * Contract for adding, editing, listing, reading and deleting knit projects, and for reaching
 * their sub-projects and sub-project counts.
 */
using System.Collections.Generic;
using TestKnit.Models;
using TestKnit.ViewModels;

namespace TestKnit.Interfaces
{
    public interface IKnitProjectAPI
    {
        bool AddNewKnitProject(KnitProjectViewModel knitProjectVm);

        bool EditKnitProject(KnitProjectViewModel knitProjectVm);

        /// <summary>
        /// Lists project view models for one ProjectStatuses value, Active or Archive.
        /// </summary>
        List<KnitProjectViewModel> GetAllProjects(ProjectStatuses type);

        KnitProject GetProjectById(int projectId);

        bool DeleteProjectById(int id);

        int GetSubProjectCountForProject(int id);

        void SwitchPinProperty(int id);

        int GetDefaultSubProjectId(int id);

        KnitSubProject GetSubProjectById(int subProjectId);
    }
}
