/*
 * Contract for loading or creating, saving and incrementing the row count of one sub-project
 * within a main project.
 */
using TestKnit.Models;

namespace TestKnit.Interfaces
{
    public interface IKnitRowCountAPI
    {
        KnitRowCount GetOrCreateRowCountForProject(int mainProjectId, int subProjectId);

        bool UpdateRowCountInDB(KnitRowCount knitRowCount);

        void UpdateRowCountAndRowCountStats(KnitRowCount knitRowCount, int newRowCountToAdd);
    }
}
