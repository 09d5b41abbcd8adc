/*
 * Holds the shared state of the fixed-arity composite producers. Subclasses keep productFlags in
 * step with their inputs and call CheckFlags after each change. Initialize sets the starting state
 * once, from their constructors, without raising ProductChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solridex.WpfPatterns.Commands
{
    internal abstract class CompositeProducer<T> : IProducer<T>
    {
        public T Product { get; protected set; }
        public bool HasProduct { get; protected set; }
        public event EventHandler ProductChanged;

        protected readonly uint fullFlags;
        protected uint productFlags;

        public abstract T GetProduct();

        protected CompositeProducer(uint fullFlags)
        {
            this.fullFlags = fullFlags;
        }

        protected void CheckFlags()
        {
            bool hasProductBefore = HasProduct;

            // Reaching the full mask always rebuilds the tuple and raises ProductChanged, even if
            // the composite already had a product, so listeners see each input's new value.
            if (productFlags == fullFlags)
            {
                HasProduct = true;
                Product = GetProduct();
                OnProductChanged();
            }
            else if (hasProductBefore)
            {
                HasProduct = false;
                OnProductChanged();
            }
        }

        protected void Initialize()
        {
            HasProduct = productFlags == fullFlags;
            if (HasProduct) Product = GetProduct();
        }

        protected void OnProductChanged()
        {
            if (ProductChanged != null) ProductChanged(this, EventArgs.Empty);
        }
    }
}
