using System;

namespace Solridex.InScribe.Subsystems.Analytics
{
    /// <summary>
    /// The timings of one category, variable and label, sent as their mean.
    /// </summary>
    internal class TimingAggregate : IAggregate<Tuple<string, string, string>>
    {
        public Tuple<string, string, string> Key { get; set; }

        public int Count { get; private set; }

        public TimeSpan Total { get; private set; }

        public void Add(TimeSpan elapsed)
        {
            this.Count++;
            this.Total += elapsed;
        }

        public TimeSpan Mean
        {
            get { return TimeSpan.FromTicks(this.Total.Ticks / this.Count); }
        }
    }
}
