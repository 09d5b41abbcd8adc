using System.Collections.Specialized;

namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// Flows the collection its flow carries, and the same collection again on each of its
    /// CollectionChanged events, so filters after it are checked again on adds and removes.
    /// </summary>
    internal class CollectionChangedFlow<T> : WatchingFlow<T, T>
        where T : INotifyCollectionChanged
    {
        public CollectionChangedFlow(IFlow<T> flow)
            : base(flow)
        {
            this.Start();
        }

        protected override void Hook(T value)
        {
            value.CollectionChanged += this.Collection_CollectionChanged;
        }

        protected override void Unhook(T value)
        {
            value.CollectionChanged -= this.Collection_CollectionChanged;
        }

        protected override T Read(T value)
        {
            return value;
        }

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnWatchedChanged();
        }
    }
}
