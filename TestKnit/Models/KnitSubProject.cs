using SQLite;

namespace TestKnit.Models
{
    /// <summary>
    /// represent a subproject of a project.
    /// subprojects have a similar number of rows if nessesary.
    /// example project: sock, subproject left leg, subproject right leg, et.c
    /// </summary>
    public class KnitSubProject
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Ties the part to KnitProject.Id; nothing in the table enforces that the project still
        /// exists.
        /// </summary>
        public int MainProjectId { get; set; }
        [MaxLength(250)]
        public string? PartName { get; set; }
    }
}
