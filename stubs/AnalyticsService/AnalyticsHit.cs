// One event or timing the stand-in analytics service recorded (see StandInAnalytics).
namespace AnalyticsService
{
    public enum AnalyticsHitKind
    {
        Event,
        Timing
    }

    /// <summary>
    /// Action is a timing's variable; Value is an event's value or a timing in milliseconds.
    /// </summary>
    public class AnalyticsHit
    {
        public AnalyticsHitKind Kind { get; set; }

        public string Category { get; set; }

        public string Action { get; set; }

        public string Label { get; set; }

        public long Value { get; set; }
    }
}
