namespace Solridex.DataFlow
{
    /// <summary>
    /// Listens to one flow. A meter starts out taking the flow as stopped.
    /// </summary>
    public interface IFlowMeter<T>
    {
        void Flowing(T value);

        void Stopped();
    }
}
