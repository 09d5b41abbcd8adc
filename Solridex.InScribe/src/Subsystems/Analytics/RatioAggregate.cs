using System;

namespace Solridex.InScribe.Subsystems.Analytics
{
    /// <summary>
    /// The outcomes of one category, action and label, sent as the percentage that were true
    /// (the labels read "... %").
    /// </summary>
    internal class RatioAggregate : IAggregate<Tuple<string, string, string>>
    {
        public Tuple<string, string, string> Key { get; set; }

        public int Count { get; private set; }

        public int TrueCount { get; private set; }

        public void Add(bool value)
        {
            this.Count++;
            if (value)
            {
                this.TrueCount++;
            }
        }

        public uint Percentage
        {
            get { return (uint)Math.Round(100.0 * this.TrueCount / this.Count); }
        }
    }
}
