/*
 * Holds one knitting project's display data and derives two values from its own state: the top
 * padding depends on whether MultipartLabel has text, and the pin colour depends on IsPinned.
 */
using Xamarin.Forms;

namespace TestKnit.ViewModels
{
    public class KnitProjectViewModel
    {
        public int Id { get; set; }
        public string ProjectName { get; set; }
        public int CountSubProject { get; set; }
        public bool HasMultiParts { get; set; }
        public string NeedleSize { get; set; }
        public string YarnDetails { get; set; }
        public string DyeLot { get; set; }
        /// <summary>
        /// Nullable, so null is a third state apart from true and false.
        /// </summary>
        public bool? StopwatchVisible { get; set; }
        public bool? SecondCounterVisible { get; set; }
        public ProjectStatuses ProjectType { get; set; }
        public string MultipartLabel { get; set; }
        public Thickness Padding
        {
            get
            {
                // A non-empty label gives zero padding; a null or empty label gives 8 units of top
                // padding only (left, top, right, bottom order).
                if (!string.IsNullOrEmpty(MultipartLabel))
                {
                    return new Thickness(0);
                }
                else
                {
                    return new Thickness(0, 8, 0, 0);
                }
            }
        }
        public bool IsPinned { get; set; }
        public string PinColor
        {
            get
            {
                // Returned as a hex colour string, with one value for unpinned and another for
                // pinned.
                if (!IsPinned)
                {
                    return "#ADADAD";
                }
                else
                {
                    return "#FF7F73";
                }
            }
        }
    }
}
