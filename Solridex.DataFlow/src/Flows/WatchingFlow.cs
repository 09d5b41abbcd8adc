namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// Watches the value its flow carries for an event, and flows Read(value) on each new value
    /// and again on each event of the current one.
    /// </summary>
    internal abstract class WatchingFlow<T, R> : Flow<R>, IFlowMeter<T>
    {
        private IFlow<T> flow;
        private bool isWatching;
        private T watched;

        protected WatchingFlow(IFlow<T> flow)
        {
            this.flow = flow;
        }

        /// <summary>
        /// Called at the end of the derived constructor, since a flow that already flows reports
        /// at once and Read needs the derived fields.
        /// </summary>
        protected void Start()
        {
            this.flow.Attach(this);
        }

        protected abstract void Hook(T value);

        protected abstract void Unhook(T value);

        protected abstract R Read(T value);

        protected void OnWatchedChanged()
        {
            this.OnFlowing(this.Read(this.watched));
        }

        void IFlowMeter<T>.Flowing(T value)
        {
            // Unhook the previous value first, so a replaced one never reaches this flow.
            this.StopWatching();
            this.watched = value;
            this.isWatching = true;
            this.Hook(value);
            this.OnWatchedChanged();
        }

        void IFlowMeter<T>.Stopped()
        {
            this.StopWatching();
            if (this.State == FlowState.Flowing)
            {
                this.OnStopped();
            }
        }

        private void StopWatching()
        {
            if (this.isWatching)
            {
                this.Unhook(this.watched);
                this.watched = default(T);
                this.isWatching = false;
            }
        }

        protected override void Disposing()
        {
            this.StopWatching();
            this.flow.Detach(this);
            this.flow = null;
            base.Disposing();
        }
    }
}
