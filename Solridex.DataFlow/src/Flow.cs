using System;
using System.Collections.Generic;

namespace Solridex.DataFlow
{
    /// <summary>
    /// Keeps the attached meters and the current value, so a meter attached late (the sources
    /// are filled after everything is built on them, or before) still learns the value.
    /// </summary>
    public abstract class Flow<T> : IFlow<T>, IDisposable
    {
        private readonly List<IFlowMeter<T>> meters = new List<IFlowMeter<T>>();
        private T value;
        private int version;
        private bool isDisposed;

        protected FlowState State { get; private set; }

        public void Attach(IFlowMeter<T> meter)
        {
            this.meters.Add(meter);
            if (this.State == FlowState.Flowing)
            {
                meter.Flowing(this.value);
            }
        }

        public void Detach(IFlowMeter<T> meter)
        {
            this.meters.Remove(meter);
        }

        protected void OnFlowing(T value)
        {
            this.value = value;
            this.State = FlowState.Flowing;
            this.Tell(meter => meter.Flowing(value));
        }

        protected void OnStopped()
        {
            this.value = default(T);
            this.State = FlowState.Stopped;
            this.Tell(meter => meter.Stopped());
        }

        /// <summary>
        /// Works on a copy because a meter may attach or detach while it is told. A meter that
        /// changes this flow again (a command that edits the value it watches) starts a newer
        /// round, and the older one stops so that no meter is told a stale value last.
        /// </summary>
        private void Tell(Action<IFlowMeter<T>> tell)
        {
            int round = ++this.version;
            foreach (var meter in this.meters.ToArray())
            {
                if (round != this.version)
                {
                    return;
                }
                tell(meter);
            }
        }

        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }
            this.isDisposed = true;
            this.Disposing();
        }

        /// <summary>
        /// Flows built on another flow detach from it here.
        /// </summary>
        protected virtual void Disposing()
        {
            this.meters.Clear();
        }
    }
}
