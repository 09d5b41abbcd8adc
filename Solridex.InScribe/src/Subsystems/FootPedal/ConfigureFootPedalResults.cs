namespace Solridex.InScribe.Subsystems.FootPedal
{
    /// <summary>
    /// How asking the user to configure a pedal ended; only Error is a failure.
    /// </summary>
    public enum ConfigureFootPedalResults
    {
        Configured,
        NoFootPedal,
        Error
    }
}
