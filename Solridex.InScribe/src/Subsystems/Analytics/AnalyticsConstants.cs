/*
 * Groups the fixed strings used to name analytics categories, actions, labels and timing
 * variables, one static class per kind. Every value is a const, so the compiler copies it into
 * each calling assembly. Changing a value means those callers must be rebuilt to pick it up.
 */
namespace Solridex.InScribe.Subsystems.Analytics {

    /// <summary>
    /// Category texts contain spaces and mixed case, and some differ from their member names, such
    /// as CachingSubsystem. Compare by value, not by member name.
    /// </summary>
    public static class Category {
        public const string Application = "Application";
        public const string Editor = "Editor";
        public const string Login = "Login";
        public const string DatabaseStatistics = "Database Statistics";
        public const string MainWindow = "Main window";
        public const string CachingSubsystem = "Caching subsystem";
        public const string FeaturePerSession = "Feature use per session";
        public const string Experiment = "Experiment";
    }

    /// <summary>
    /// Whole-application events. Experiment, feature and ratio actions are kept in their own
    /// classes.
    /// </summary>
    public static class EventAction {
        public const string InitializeTrackingIdentifier = "Initialize tracking identifier";
        public const string StartApplication = "Start application";
        public const string ExitApplication = "Exit application";
        public const string SubmitTicket = "Submit ticket";
        public const string DetectedPreviousCrash = "Detected previous crash";
    }

    public static class ExperimentAction {
        public const string UIPreference = "UI Preference";
    }

    public static class ExperimentLabel {
        /// <summary>
        /// The single experiment label carries the same percentage prefix style as the feature
        /// labels.
        /// </summary>
        public const string PrefersOrdersTabOverGrid = "Preferential %: Orders Tab over Orders Grid";
    }

    public static class FeatureAction {
        public const string BenchmarkKB = "Benchmark KB";
        public const string MediaPlayer = "Media Player";
        public const string Footpedal = "Footpedal";
    }

    /// <summary>
    /// Each label begins with a percentage prefix, marking the value it names as a percentage.
    /// </summary>
    public static class FeatureLabel {
        public const string BenchmarkKBHasCredentials = "Feature use %: has credentials for Benchmark KB";
        public const string BenchmarkKBFetchedAssociate = "Feature use %: fetched associate from Benchmark KB";
        public const string MediaPlayerExternal = "Feature use %: external media player";
        public const string ConnectedFootpedal = "Feature use %: connected a configured footpedal";
    }

    /// <summary>
    /// The 1 and 2 suffixes on member names match the number of parents stated in each text.
    /// </summary>
    public static class RatioAction {
        public const string CacheHitsGetItem = "Cache hit %: get item";
        public const string CacheHitsGetChildItem1 = "Cache hit %: get child item (1 parent)";
        public const string CacheHitsGetChildItem2 = "Cache hit %: get child item (2 parents)";
        public const string CacheHitsGetChildItems1 = "Cache hit %: get child items (1 parent)";
        public const string CacheHitsGetChildItems2 = "Cache hit %: get child items (2 parents)";
        public const string HeaderConfigurationPreselected = "Header configuration preselected %";
    }

    /// <summary>
    /// Some variables name interface members as plain text, such as
    /// ISessionSubsystemSink.StartingSession. That text is fixed and does not follow renames of
    /// those members.
    /// </summary>
    public static class TimingVariable {
        public const string EditorLoadDocumentAsync = "LoadDocumentAsync";
        public const string ApplicationUptime = "Application uptime";
        public const string CachingSubsystemStartingSession = "ISessionSubsystemSink.StartingSession";
        public const string CachingSubsystemGetItem = "Get item";
        public const string CachingSubsystemGetChildItem1 = "Get child item (1 parent)";
        public const string CachingSubsystemGetChildItem2 = "Get child item (2 parents)";
        public const string CachingSubsystemGetChildItems1 = "Get child items (1 parent)";
        public const string CachingSubsystemGetChildItems2 = "Get child items (2 parents)";
        public const string MainWindowJobSubsystemActivatingJob = "IJobSubsystemSink.ActivatingJob";
        public const string MainWindowCommonBlock = "Common block";
    }
}
