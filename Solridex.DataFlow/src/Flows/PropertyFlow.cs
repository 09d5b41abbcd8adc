using System;
using System.ComponentModel;

namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// Flows accessor(parent) for the parent its flow carries, and again whenever that parent
    /// raises PropertyChanged for the named property; other properties are ignored.
    /// </summary>
    internal class PropertyFlow<T, P> : WatchingFlow<T, P>
        where T : INotifyPropertyChanged
    {
        private readonly string propertyName;
        private readonly Func<T, P> accessor;

        public PropertyFlow(IFlow<T> flow, string propertyName, Func<T, P> accessor)
            : base(flow)
        {
            this.propertyName = propertyName;
            this.accessor = accessor;
            this.Start();
        }

        protected override void Hook(T value)
        {
            value.PropertyChanged += this.Parent_PropertyChanged;
        }

        protected override void Unhook(T value)
        {
            value.PropertyChanged -= this.Parent_PropertyChanged;
        }

        protected override P Read(T value)
        {
            return this.accessor(value);
        }

        private void Parent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, this.propertyName))
            {
                this.OnWatchedChanged();
            }
        }
    }
}
