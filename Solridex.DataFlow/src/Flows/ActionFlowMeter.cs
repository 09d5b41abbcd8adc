/*
 * Lets a caller meter a flow with two delegates instead of a class: each Flowing report passes its
 * value to the first delegate, and each Stopped report calls the second.
 */
using System;

namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// Hands each change of a flow to two callbacks.
    /// </summary>
    internal class ActionFlowMeter<T> : IFlowMeter<T>
    {
        private readonly Action<T> flowing;
        private readonly Action stopped;

        public ActionFlowMeter(Action<T> flowing, Action stopped)
        {
            this.flowing = flowing;
            this.stopped = stopped;
        }

        void IFlowMeter<T>.Flowing(T value)
        {
            this.flowing(value);
        }

        void IFlowMeter<T>.Stopped()
        {
            this.stopped();
        }
    }
}
