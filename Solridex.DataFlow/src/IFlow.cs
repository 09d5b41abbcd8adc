namespace Solridex.DataFlow
{
    /// <summary>
    /// A value that either flows or is stopped; meters attached to it hear every change.
    /// </summary>
    public interface IFlow<T>
    {
        /// <summary>
        /// A meter attached while the flow already flows is told the current value at once.
        /// </summary>
        void Attach(IFlowMeter<T> meter);

        void Detach(IFlowMeter<T> meter);
    }
}
