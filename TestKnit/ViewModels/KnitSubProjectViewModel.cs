/*
 * Carries one project part's row count as an integer and as separately stored text.
 */
namespace TestKnit.ViewModels
{
    public class KnitSubProjectViewModel
    {
        public int Id { get; set; }
        public string PartName { get; set; }
        public int CurrentRowCountValue { get; set; }
        public string CurrentRowCountValueFormatted { get; set; }
    }
}
