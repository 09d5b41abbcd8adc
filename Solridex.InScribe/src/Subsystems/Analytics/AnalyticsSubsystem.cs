/*
 * Collects usage figures for the analytics service passed in at construction. TrackEvent sends
 * plain events straight away. Timings, true-or-false outcomes and feature use are held in three
 * collections under one lock, keyed by category, action and label. Initialize must register the
 * instance with the session subsystem, because CloseSessionAsync is the only place those
 * collections are emptied. At close it adds one outcome per feature, takes the aggregates out and
 * clears them under the lock, then sends each mean and percentage after releasing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using AnalyticsService;
using Solridex.InScribe.Subsystems.Session;

namespace Solridex.InScribe.Subsystems.Analytics
{
    /// <summary>
    /// Usage figures for the analytics service. Events go out at once; timings and ratios are
    /// gathered per category, action and label through a session and go out when it closes, as
    /// their mean and their percentage true, together with whether each feature was used in it
    /// ("Feature use per session"). The service itself is outside; StandInAnalytics takes its
    /// place.
    /// </summary>
    public class AnalyticsSubsystem : ISessionSubsystemSink
    {
        private readonly TraceSource traceSource;
        private readonly StandInAnalytics analyticsService;
        /// <summary>
        /// Guards timings, ratios and usedFeatures so that tracking calls and the session close can
        /// run on different threads; TrackEvent keeps nothing and takes no lock.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// Tuple keys compare by their three strings, so repeated calls with the same category,
        /// action and label add to one aggregate.
        /// </summary>
        private readonly Dictionary<Tuple<string, string, string>, TimingAggregate> timings = new Dictionary<Tuple<string, string, string>, TimingAggregate>();
        private readonly Dictionary<Tuple<string, string, string>, RatioAggregate> ratios = new Dictionary<Tuple<string, string, string>, RatioAggregate>();
        /// <summary>
        /// A set, so a feature used many times in a session still counts once.
        /// </summary>
        private readonly HashSet<FeatureEventKeys> usedFeatures = new HashSet<FeatureEventKeys>();

        public AnalyticsSubsystem(StandInAnalytics analyticsService)
        {
            this.traceSource = new TraceSource(GetType().FullName);
            this.analyticsService = analyticsService;
        }

        public void Initialize(SessionSubsystem sessionSubsystem)
        {
            sessionSubsystem.AddListener(this);
        }

        #region Public Methods

        /// <summary>
        /// Records timer.Elapsed as it stands at this call; the timer keeps running, so a second
        /// call with the same timer adds a longer span.
        /// </summary>
        public void TrackAggregateTiming(Timer timer, string category, string variable, string label)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "TrackAggregateTiming: {0} / {1} / {2}", category, variable, label);
            try
            {
                lock (this.lockObject)
                {
                    GetAggregate(this.timings, category, variable, label).Add(timer.Elapsed);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Each call adds one outcome, and the close sends the share that were true: true, true,
        /// false gives 2 of 3, or 66.7, rounded to 67.
        /// </summary>
        public void TrackAggregateRatio(bool value, string category, string action, string label)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "TrackAggregateRatio: {0} / {1} / {2}", category, action, label);
            try
            {
                lock (this.lockObject)
                {
                    GetAggregate(this.ratios, category, action, label).Add(value);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void TrackFeatureUse(FeatureEventKeys feature)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "TrackFeatureUse: {0}", feature);
            try
            {
                lock (this.lockObject)
                {
                    this.usedFeatures.Add(feature);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void TrackEvent(string category, string action, string label, uint value)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "TrackEvent: {0} / {1} / {2}", category, action, label);
            try
            {
                // Goes out at once and is not kept for the session close.
                this.analyticsService.TrackEvent(category, action, label, value);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Public Methods

        #region ISessionSubsystemSink

        public Task StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            return Task.CompletedTask;
        }

        public Task StartedSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            return Task.CompletedTask;
        }

        public Task CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CloseSessionAsync");
            try
            {
                List<TimingAggregate> sessionTimings;
                List<RatioAggregate> sessionRatios;
                // Everything in this block runs under the lock, so a tracking call lands wholly in
                // this session or wholly in the next.
                lock (this.lockObject)
                {
                    foreach (FeatureEventKeys feature in Enum.GetValues(typeof(FeatureEventKeys)))
                    {
                        // Every feature gets exactly one outcome here, true if it was tracked
                        // since the last close. A session that only connected the footpedal adds
                        // true under Footpedal and ConnectedFootpedal, and false under the two
                        // BenchmarkKB labels.
                        GetAggregate(this.ratios, Category.FeaturePerSession, GetFeatureAction(feature), GetFeatureLabel(feature)).Add(this.usedFeatures.Contains(feature));
                    }
                    this.usedFeatures.Clear();

                    // Copies are taken before the clear so the sending below can run after the
                    // lock is released; calls arriving meanwhile start fresh aggregates.
                    sessionTimings = this.timings.Values.ToList();
                    sessionRatios = this.ratios.Values.ToList();
                    this.timings.Clear();
                    this.ratios.Clear();
                }

                // Every aggregate got an Add when it was created, so Mean and Percentage never
                // divide by zero. Timings of 100, 200 and 400 ms give 700 ms over 3, truncated to
                // whole ticks.
                foreach (TimingAggregate timing in sessionTimings)
                {
                    this.analyticsService.TrackTiming(timing.Key.Item1, timing.Key.Item2, timing.Key.Item3, timing.Mean);
                }
                foreach (RatioAggregate ratio in sessionRatios)
                {
                    this.analyticsService.TrackEvent(ratio.Key.Item1, ratio.Key.Item2, ratio.Key.Item3, ratio.Percentage);
                }
                return Task.CompletedTask;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion ISessionSubsystemSink

        /// <summary>
        /// Returns the aggregate for the three strings, creating and storing it with its key on
        /// first use. Callers hold the lock because Dictionary is not safe for concurrent writes.
        /// </summary>
        private static T GetAggregate<T>(Dictionary<Tuple<string, string, string>, T> aggregates, string category, string action, string label)
            where T : IAggregate<Tuple<string, string, string>>, new()
        {
            Tuple<string, string, string> key = Tuple.Create(category, action, label);
            if (!aggregates.TryGetValue(key, out T aggregate))
            {
                // The key is stored on the aggregate so the close can send category, action and
                // label after the values are copied out of the dictionary.
                aggregate = new T { Key = key };
                aggregates.Add(key, aggregate);
            }
            return aggregate;
        }

        /// <summary>
        /// Only the footpedal has an action of its own; the two BenchmarkKB features share one and
        /// are told apart by their labels.
        /// </summary>
        private static string GetFeatureAction(FeatureEventKeys feature)
        {
            switch (feature)
            {
                case FeatureEventKeys.ConnectedFootpedal:
                    return FeatureAction.Footpedal;
                default:
                    return FeatureAction.BenchmarkKB;
            }
        }

        private static string GetFeatureLabel(FeatureEventKeys feature)
        {
            switch (feature)
            {
                case FeatureEventKeys.BenchmarkKBApplyAssociate:
                    return FeatureLabel.BenchmarkKBFetchedAssociate;
                case FeatureEventKeys.BenchmarkKBHasCredentials:
                    return FeatureLabel.BenchmarkKBHasCredentials;
                default:
                    return FeatureLabel.ConnectedFootpedal;
            }
        }
    }
}
