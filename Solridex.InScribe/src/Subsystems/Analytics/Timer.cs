using System;
using System.Diagnostics;

namespace Solridex.InScribe.Subsystems.Analytics
{
    /// <summary>
    /// Measures from its construction: callers create one before the work they time and hand it
    /// to AnalyticsSubsystem.TrackAggregateTiming after. The program's uptime is one too.
    /// </summary>
    public class Timer
    {
        private readonly Stopwatch stopwatch;

        public Timer()
        {
            this.stopwatch = Stopwatch.StartNew();
        }

        public TimeSpan Elapsed
        {
            get { return this.stopwatch.Elapsed; }
        }
    }
}
