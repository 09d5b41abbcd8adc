namespace Solridex.DataFlow
{
    /// <summary>
    /// Stopped comes first so that a new flow, and a field of this type, starts stopped.
    /// </summary>
    public enum FlowState
    {
        Stopped,
        Flowing
    }
}
