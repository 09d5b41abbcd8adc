namespace Solridex.InScribe.Subsystems.Analytics
{
    /// <summary>
    /// The features whose use is counted per session; AnalyticsSubsystem names each with its
    /// FeatureAction and FeatureLabel.
    /// </summary>
    public enum FeatureEventKeys
    {
        BenchmarkKBApplyAssociate,
        BenchmarkKBHasCredentials,
        ConnectedFootpedal
    }
}
