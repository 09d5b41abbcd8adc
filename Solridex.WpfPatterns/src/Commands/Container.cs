/*
 * Producer whose product is set directly by callers. Fill stores a value and marks it available,
 * Empty clears it, and both always raise ProductChanged, even when nothing changed.
 */
using System;

namespace Solridex.WpfPatterns.Commands
{
    [Obsolete("Use Solridex.DataFlows library")]
    public sealed class Container<T> : IProducer<T>
    {
        public T Product { get; private set; }
        public bool HasProduct { get; private set; }
        public event EventHandler ProductChanged;

        public Container()
        {
            HasProduct = false;
        }

        /// <summary>
        /// A null value is stored as a real product: HasProduct becomes true whatever the value is.
        /// </summary>
        public void Fill(T product)
        {
            Product = product;
            HasProduct = true;
            OnProductChanged();
        }

        public void Empty()
        {
            Product = default(T);
            HasProduct = false;
            OnProductChanged();
        }

        private void OnProductChanged()
        {
            if (ProductChanged != null) ProductChanged(this, EventArgs.Empty);
        }
    }
}
