/*
 * Describes one row-statistics cell whose row count is text, with width, font size and background
 * defaults.
 */
namespace TestKnit.ViewModels
{
    public class RowStatsViewModel
    {
        public string LabelName { get; set; }
        public string RowCount { get; set; }
        public int StatsCellWidth { get; set; } = 40;
        public int FontSize { get; set; } = 18;
        public string BgColor { get; set; } = "Transparent";
    }
}
