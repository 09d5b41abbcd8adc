// Stands in for the remote analytics service and the client that sends to it, which can't be had:
// AnalyticsSubsystem hands it the events and timings it would send, and it records them here, in
// memory and in its trace, with no network.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace AnalyticsService
{
    public class StandInAnalytics
    {
        private readonly TraceSource traceSource = new TraceSource(typeof(StandInAnalytics).FullName);
        private readonly List<AnalyticsHit> hits = new List<AnalyticsHit>();

        public void TrackEvent(string category, string action, string label, uint value)
        {
            Record(new AnalyticsHit { Kind = AnalyticsHitKind.Event, Category = category, Action = action, Label = label, Value = value });
        }

        public void TrackTiming(string category, string variable, string label, TimeSpan time)
        {
            Record(new AnalyticsHit { Kind = AnalyticsHitKind.Timing, Category = category, Action = variable, Label = label, Value = (long)time.TotalMilliseconds });
        }

        /// <summary>
        /// What was recorded so far, in the order it came.
        /// </summary>
        public IReadOnlyList<AnalyticsHit> GetHits()
        {
            lock (this.hits)
            {
                return this.hits.ToArray();
            }
        }

        private void Record(AnalyticsHit hit)
        {
            lock (this.hits)
            {
                this.hits.Add(hit);
            }
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "{0}: {1} / {2} / {3} = {4}", hit.Kind, hit.Category, hit.Action, hit.Label, hit.Value);
        }
    }
}
