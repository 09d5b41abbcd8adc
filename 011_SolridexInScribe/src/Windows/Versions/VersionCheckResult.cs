namespace Solridex.InScribe.Windows.Versions
{
    /// <summary>
    /// What the program does after the version check's window: go on with this version, or exit
    /// (an upgrade is required, or the check failed).
    /// </summary>
    public enum VersionCheckResult
    {
        Continue = 0,
        Exit = 1
    }
}
