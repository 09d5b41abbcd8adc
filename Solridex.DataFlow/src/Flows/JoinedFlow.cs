using System;

namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// Flows the joined value while every meter's bit is set, and is stopped otherwise.
    /// </summary>
    internal abstract class JoinedFlow<T> : Flow<T>, IJoinedFlow
    {
        private bool isAttached;

        public int Max { get; set; }

        public int Flags { get; set; }

        protected abstract T GetValue();

        /// <summary>
        /// Called once every meter exists. A meter attaches in its constructor, and an input that
        /// already flows reports at once, so until then Flags can equal the Max of the meters made
        /// so far and the join would fire with inputs missing.
        /// </summary>
        protected void OnAttached()
        {
            this.isAttached = true;
            this.OnFlagsChanged();
        }

        public void OnFlagsChanged()
        {
            if (!this.isAttached)
            {
                return;
            }
            // The value is rebuilt and sent on each change while all inputs flow, so a new input
            // value reaches the meters; a stop is sent only when the join was flowing.
            if (this.Flags == this.Max)
            {
                this.OnFlowing(this.GetValue());
            }
            else if (this.State == FlowState.Flowing)
            {
                this.OnStopped();
            }
        }
    }

    internal class JoinedFlow<T0, T1> : JoinedFlow<Tuple<T0, T1>>
    {
        private readonly FlowMeter<T0> meter0;
        private readonly FlowMeter<T1> meter1;

        public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1)
        {
            this.meter0 = new FlowMeter<T0>(this, flow0, 0);
            this.meter1 = new FlowMeter<T1>(this, flow1, 1);
            this.OnAttached();
        }

        protected override Tuple<T0, T1> GetValue()
        {
            return Tuple.Create(this.meter0.value, this.meter1.value);
        }

        protected override void Disposing()
        {
            this.meter0.Dispose();
            this.meter1.Dispose();
            base.Disposing();
        }
    }

    internal class JoinedFlow<T0, T1, T2> : JoinedFlow<Tuple<T0, T1, T2>>
    {
        private readonly FlowMeter<Tuple<T0, T1>> meter01;
        private readonly FlowMeter<T2> meter2;

        /// <summary>
        /// The pair keeps one meter, so its two values always come from the same emission.
        /// </summary>
        public JoinedFlow(IFlow<Tuple<T0, T1>> flow01, IFlow<T2> flow2)
        {
            this.meter01 = new FlowMeter<Tuple<T0, T1>>(this, flow01, 0);
            this.meter2 = new FlowMeter<T2>(this, flow2, 1);
            this.OnAttached();
        }

        protected override Tuple<T0, T1, T2> GetValue()
        {
            return Tuple.Create(this.meter01.value.Item1, this.meter01.value.Item2, this.meter2.value);
        }

        protected override void Disposing()
        {
            this.meter01.Dispose();
            this.meter2.Dispose();
            base.Disposing();
        }
    }
}
