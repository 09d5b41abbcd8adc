using System;

namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// Flows map(value) for each input value that passes test, and is stopped otherwise. A passing
    /// value is always sent, even when it equals the last; a stop is sent only when this flow was
    /// flowing. The test is not called while the input is stopped.
    /// </summary>
    internal class MappedFlow<T, R> : Flow<R>, IFlowMeter<T>
    {
        private IFlow<T> flow;
        private readonly Func<T, bool> test;
        private readonly Func<T, R> map;

        public MappedFlow(IFlow<T> flow, Func<T, bool> test, Func<T, R> map)
        {
            this.flow = flow;
            this.test = test;
            this.map = map;
            flow.Attach(this);
        }

        void IFlowMeter<T>.Flowing(T value)
        {
            if (this.test(value))
            {
                this.OnFlowing(this.map(value));
            }
            else
            {
                ((IFlowMeter<T>)this).Stopped();
            }
        }

        void IFlowMeter<T>.Stopped()
        {
            if (this.State == FlowState.Flowing)
            {
                this.OnStopped();
            }
        }

        protected override void Disposing()
        {
            this.flow.Detach(this);
            this.flow = null;
            base.Disposing();
        }
    }
}
