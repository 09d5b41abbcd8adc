/*
 * Feeds one source flow into a joined flow: each received value is stored and sets this meter's
 * bit in Flags, stopping clears that bit, and both changes call OnFlagsChanged.
 */
using System;

namespace Solridex.DataFlow.Flows
{
    internal class FlowMeter<T> : IFlowMeter<T>, IDisposable
    {
        private readonly int index;
        private IJoinedFlow joinedFlow;
        private IFlow<T> flow;
        public T value;
        public FlowMeter(IJoinedFlow joinedFlow, IFlow<T> flow, int index)
        {
            this.joinedFlow = joinedFlow;
            this.index = index;
            // Adds this meter's bit to Max; index 2 adds 4, so meters at indexes 0 to 2 make Max
            // 7.
            joinedFlow.Max |= 1 << index;
            this.flow = flow;
            flow.Attach(this);
        }

        private bool isDisposed;

        public void Dispose()
        {
            // Later calls return early, so Detach runs only once.
            if (isDisposed)
            {
                return;
            }
            flow.Detach(this);
            flow=null;
            joinedFlow=null;
            isDisposed = true;
        }

        void IFlowMeter<T>.Flowing(T value)
        {
            this.value = value;
            joinedFlow.Flags |= 1 << index;
            joinedFlow.OnFlagsChanged();
        }

        void IFlowMeter<T>.Stopped()
        {
            joinedFlow.Flags &= ~(1 << index);
            joinedFlow.OnFlagsChanged();
        }
    }
}
