namespace Solridex.DataFlow
{
    /// <summary>
    /// The flow that code fills and empties by hand; every other flow is built on sources.
    /// </summary>
    public class Source<T> : Flow<T>
    {
        /// <summary>
        /// Null or default values still flow, and filling the same value again tells the meters
        /// again.
        /// </summary>
        public void Fill(T value)
        {
            this.OnFlowing(value);
        }

        /// <summary>
        /// Tells the meters even when the source was already empty.
        /// </summary>
        public void Empty()
        {
            this.OnStopped();
        }
    }
}
