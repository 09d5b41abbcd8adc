using System;
using System.ComponentModel;
using System.Linq;

namespace Solridex.WpfPatterns.Commands
{
    /// <summary>
    /// Produces the value it references if it meets a condition.
    /// </summary>
    /// <typeparam name="T0">The type of the parent.</typeparam>
    /// <typeparam name="T1">The type of the child.</typeparam>
    class ChildFilterProducer<T0, T1> : IProducer<T1>
        where T0 : INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new <see cref="ChildFilterProducer{T0,T1}" paramref="childPropertyName"/> based upon the value of <paramref name="childAccessor"/> passing <paramref name="filter"/>.
        /// </summary>
        /// <param name="parentProducer">The parent of the child object.</param>
        /// <param name="childPropertyName">The name of the child property, for when the child object changes.</param>
        /// <param name="childAccessor">Activates the child; may access a child or a calculated (form) field.</param>
        /// <param name="filter">Determines if the child should be produced downstream.</param>
        public ChildFilterProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor, Func<T1, bool> filter)
        {
            // Fields are set before subscribing so the immediate refresh can use them.
            this.parentProducer = parentProducer;
            this.childPropertyName = childPropertyName;
            this.childAccessor = childAccessor;
            this.filter = filter;

            parentProducer.ProductChanged += parentProducer_ProductChanged;
            RefreshParent();
        }

        private void parentProducer_ProductChanged(object sender, EventArgs e)
        {
            RefreshParent();
        }

        /// <summary>
        /// Moves the watch to the current parent object, detaching the previous one first.
        /// </summary>
        private void RefreshParent()
        {
            // override previously existing parent product
            var hasParentProductCopy = hasParentProduct;
            // Detached first so property changes on the old parent stop reaching this producer.
            if (hasParentProductCopy)
            {
                parentProduct.PropertyChanged -= parentProduct_PropertyChanged;
            }

            // produce a new value if we can
            if (parentProducer.HasProduct)
            {
                hasParentProduct = true;

                parentProduct = parentProducer.Product;
                parentProduct.PropertyChanged += parentProduct_PropertyChanged;
                // we are in a possibly different state now if we have a product
                // even if the parent contains the same child value as before
                RefreshChild();
            }
            else
            {
                // we might have had a previous product, so clear
                hasParentProduct = false;
                // Listeners hear of the loss only if a parent existed before.
                HasProduct = false;
                Product = default(T1);

                // only raises HasProduct changed if the resulting collection has a product now
                if (hasParentProductCopy)
                {
                    // notify product is not valid since this collection has changed from a valid state to no state
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Only the named property triggers a recheck.
        /// </summary>
        private void parentProduct_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // if the propertyName is specified as the child
            if (string.Equals(e.PropertyName, childPropertyName))
            {
                RefreshChild();
            }
            
        }

        /// <summary>
        /// A pass always raises ProductChanged, even for the same value; a fail raises only when a
        /// product existed before.
        /// </summary>
        private void RefreshChild()
        {
            bool hasProduct = HasProduct;

            var childValue = childAccessor(parentProduct);
            if (!filter(childValue))
            {
                Product = default(T1);
                HasProduct = false;
                if (hasProduct)
                {
                    OnProductChanged();
                }
            }
            else
            {
                Product = childValue;
                HasProduct = true;
                OnProductChanged();
            }
        }

        private string childPropertyName;
        private Func<T0, T1> childAccessor;
        private Func<T1, bool> filter;
        private IProducer<T0> parentProducer;
        private bool hasParentProduct = false;
        private T0 parentProduct;

        #region IProducer<T1> Members

        public T1 Product { get; private set; }

        public bool HasProduct { get; private set; }

        public event EventHandler ProductChanged;

        /// <summary>
        /// Issues a ProductChanged event if there are subscribers.
        /// </summary>
        private void OnProductChanged()
        {
            // notify subscesribers
            if (ProductChanged != null)
            {
                ProductChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
