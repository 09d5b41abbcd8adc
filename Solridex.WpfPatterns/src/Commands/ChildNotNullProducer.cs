using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Solridex.WpfPatterns.Commands
{
    // This class provides a producer of a reference type (say, U) 
    // that is a property of a property of type T0 of a producer.
    // U data is not necessarily available; this producer may "have no product".
    // This producer gets updated when:
    // 1) The property of the producer's parent changes value, or
    // 2) Any data (which may not be U) of T0 changes value
    internal class ChildNotNullProducer<T0, T1> : IProducer<T1>
        where T0 : INotifyPropertyChanged
        where T1 : class
    {
        public T1 Product { get; private set; }
        public bool HasProduct { get; private set; }
        public event EventHandler ProductChanged;

        private IProducer<T0> parentProducer;
        private string childPropertyName;
        private Func<T0, T1> childAccessor;
        private bool hasParentProduct;
        private T0 parentProduct;

        public ChildNotNullProducer(
            IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor)
        {
            this.parentProducer = parentProducer;
            this.childPropertyName = childPropertyName;
            this.childAccessor = childAccessor;
            parentProducer.ProductChanged += this.parentProducer_ProductChanged;
            // Subscribing before the first refresh means a parent change raised during
            // construction is not missed.
            RefreshParent();
        }

        private void parentProducer_ProductChanged(object sender, EventArgs e)
        {
            RefreshParent();
        }

        private void RefreshParent()
        {
            // Unhook from the previous parent object first, so a replaced parent never keeps
            // calling this producer.
            if (hasParentProduct)
            {
                parentProduct.PropertyChanged -= this.parentProduct_PropertyChanged;
            }

            // A parent product that is present but null would throw on the subscription below.
            if (parentProducer.HasProduct)
            {
                hasParentProduct = true;
                parentProduct = parentProducer.Product;
                parentProduct.PropertyChanged += this.parentProduct_PropertyChanged;
                RefreshChild();
                // RefreshChild has already set the state and raised ProductChanged; any later step
                // here would run after listeners have reacted.
                return; // Do NOT do anything here!
            }

            // At this point we know that either the parent producer never had
            // a product or it just lost its product.
            // First, remember whether we'll need this info below.
            bool initialHasFrom = hasParentProduct;
            hasParentProduct = false;
            HasProduct = false;
            Product = null;
            // Raise only when a parent was held before; a producer that never had a parent stays
            // silent.
            if (initialHasFrom) OnProductChanged();

            // Do NOT do anything more here!
        }

        private void parentProduct_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the one named property is watched; changes to other properties of the parent
            // are ignored here.
            if (string.Equals(e.PropertyName, childPropertyName))
            {
                RefreshChild();
            }
        }

        private void RefreshChild()
        {
            bool initialHasChild = HasProduct;
            // The accessor runs against the current parent, so it must accept any parent the
            // producer may supply.
            T1 child = childAccessor(parentProduct);

            if (child == null)
            {
                Product = null;
                HasProduct = false;

                // Going from nothing to nothing raises no event, so listeners are not woken for a
                // non-change.
                if (initialHasChild)
                {
                    OnProductChanged();
                }

                return;
            }

            Product = child;
            HasProduct = true;
            // Raised on every non-null read, even when the same child is read again, because
            // listeners also need a new value.
            OnProductChanged();
        }

        private void OnProductChanged()
        {
            if (ProductChanged != null) ProductChanged(this, EventArgs.Empty);
        }
    }
}
