using System;
using System.ComponentModel;
using System.Linq;

namespace Solridex.WpfPatterns.Commands
{
    /// <summary>
    /// Produces the value of a child if it equals some arbitrary value.
    /// </summary>
    /// <typeparam name="T0">The type of the parent.</typeparam>
    /// <typeparam name="T1">The type of the child.</typeparam>
    class ChildEqualsProducer<T0, T1> : IProducer<T1>
       where T0 : INotifyPropertyChanged
       where T1 : IEquatable<T1>
    {
        /// <summary>
        /// Create a new <see cref="ChildEqualsProducer{T0,T1}" paramref="childPropertyName"/> based upon the value of <paramref name="childAccessor"/> equaling <paramref name="comparisonValue"/>.
        /// </summary>
        /// <param name="parentProducer">The parent of the child object.</param>
        /// <param name="childPropertyName">The name of the child property, for when the child object changes.</param>
        /// <param name="childAccessor">Activates the child; may access a child or a calculated (form) field.</param>
        /// <param name="comparisonValue">The value of the child that must match to be produced downstream.</param>
        public ChildEqualsProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor, T1 comparisonValue)
        {
            // The parent is stored before subscribing, because RefreshParent reads it straight
            // away.
            this.parentProducer = parentProducer;
            this.childPropertyName = childPropertyName;
            this.childAccessor = childAccessor;
            this.comparisonValue = comparisonValue;

            // Subscribed before the initial refresh so no parent change is missed.
            parentProducer.ProductChanged += parentProducer_ProductChanged;
            RefreshParent();
        }

        private void parentProducer_ProductChanged(object sender, EventArgs e)
        {
            RefreshParent();
        }

        /// <summary>
        /// Moves the watch from the old parent object to the new one before reading the child.
        /// </summary>
        private void RefreshParent()
        {
            // override previously existing parent product
            var hasParentProductCopy = hasParentProduct;
            // The old parent is detached first so changes on it no longer reach this producer.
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
                // Cleared whether or not a product existed; listeners hear only if there was a
                // parent before.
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
        /// Only the named child property triggers a recheck.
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
        /// A match always raises ProductChanged, even if the value is unchanged; a mismatch raises
        /// only when a product existed before.
        /// </summary>
        private void RefreshChild()
        {
            bool hasProduct = HasProduct;

            var childValue = childAccessor(parentProduct);
            // comparisonValue must be non-null, since Equals is called on it.
            if (!comparisonValue.Equals(childValue))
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
        private T1 comparisonValue;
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
