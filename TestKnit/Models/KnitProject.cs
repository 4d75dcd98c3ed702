using SQLite;

namespace TestKnit.Models
{
    /// <summary>
    /// Models to represent the knitted project information 
    /// </summary>
    public class KnitProject
    {
        /// <summary>
        /// SQLite assigns this on insert; ClearAllDatabase resets the sequence, so numbering
        /// restarts at 1 after a wipe.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }//id of project. SQLite primary key
        [MaxLength(250)]
        public string? ProjectName { get; set; }//name of project
        public bool HasMultiParts { get; set; }//if the project has multiple parts
        /// <summary>
        /// SQLite-net applies MaxLength to the column definition; keep it in step with any input
        /// limit on the form.
        /// </summary>
        [MaxLength(10)]
        public string? NeedleSize { get; set; }//size of needle used
        [MaxLength(250)]
        public string? YarnDetails { get; set; }//yarn brand
        [MaxLength(100)]
        public string? DyeLot { get; set; }//dye lot of the yarn
        [MaxLength(100)]
        public string? StartingDate { get; set; }
        public bool IsPinned { get; set; }//do we display it in the project picker
        /// <summary>
        /// Stored as a plain int, so the meaning of each value lives with whatever code reads and
        /// writes it.
        /// </summary>
        public int ProjectType { get; set; } //WIP, Finished or Frozen.
        /// <summary>
        /// Nullable here, unlike the non-nullable flags on KnitRowCount, so a project can carry no
        /// choice at all.
        /// </summary>
        public bool? StopwatchVisible { get; set; }
        public bool? SecondCounterVisible { get; set; }
    }
}
