/*
 * Status values that select which projects IKnitProjectAPI.GetAllProjects lists.
 */
namespace TestKnit
{
    public enum ProjectStatuses
    {
        Active,
        Archive
    }
}
