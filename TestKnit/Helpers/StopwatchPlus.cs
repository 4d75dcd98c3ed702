using System;
using System.Diagnostics;

namespace TestKnit.Helpers
{
    /// <summary>
    /// Wrapper class around standard Stopwatch object, to give us control over addition to timer.
    /// Needed when restoring previous timer state.
    /// </summary>
    public class StopwatchPlus : Stopwatch
    {
        /// <summary>
        /// The time carried over from a restored state, kept apart from what the base Stopwatch
        /// measures.
        /// </summary>
        private TimeSpan AddedTime { get; set; }

        public StopwatchPlus() : base()
        {
            this.AddedTime = new TimeSpan();
        }

        /// <summary>
        /// Declared with new, not override, so code holding a plain Stopwatch reference reads
        /// base.Elapsed without AddedTime.
        /// </summary>
        new public TimeSpan Elapsed { get { return base.Elapsed.Add(this.AddedTime); } }

        /// <summary>
        /// Adds to the offset rather than replacing it, so two calls with one minute each give two
        /// minutes.
        /// </summary>
        public void Add(TimeSpan time)
        {
            this.AddedTime = this.AddedTime.Add(time);
        }
    }
}
