using System;
using System.ComponentModel;
using System.Linq;

namespace Solridex.WpfPatterns.Commands
{
    /// <summary>
    /// Produces a value from into a child of a parent if that child has a non-<see cref="Nullable"/> value.
    /// </summary>
    /// <typeparam name="T0">The type of the parent if parent is <see cref="INotifyPropertyChanged"/>.</typeparam>
    /// <typeparam name="T1">The <see cref="Type"/> <see cref="Nullable.GetUnderlyingType(System.Type)"/> of the child.</typeparam>
    class ChildHasValueProducer<T0, T1> : IProducer<T1>
        where T0 : INotifyPropertyChanged
        where T1 : struct
    {
        /// <summary>
        /// Produces a value of the <paramref name="childAccessor" /> of <see cref="Nullable.GetUnderlyingType(System.Type)"/> <typeparamref name="T1"/> if the child has a non-<see cref="Nullable"/> value.
        /// </summary>
        /// <param name="parentProducer">The parent of the child object; replaces any existing parent object.</param>
        /// <param name="childPropertyName">The name of the child property, for when the child object changes.</param>
        /// <param name="childAccessor">Activates the child; may access a <see cref="Nullable.GetUnderlyingType(System.Type)"/> child or a calculated (form) field.</param>
        public ChildHasValueProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1?> childAccessor)
        {
            // Fields are set before subscribing so the immediate refresh can use them.
            this.parentProducer = parentProducer;
            this.childPropertyName = childPropertyName;
            this.childAccessor = childAccessor;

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
                // Product becomes default(T1), such as 0 for int, so HasProduct, not Product,
                // tells whether a value exists.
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
        /// A child value always raises ProductChanged, even when unchanged; going to null raises
        /// only when a product existed before.
        /// </summary>
        private void RefreshChild()
        {
            bool hasProduct = HasProduct;

            var childValue = childAccessor(parentProduct);
            if (!childValue.HasValue)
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
                // The nullable is unwrapped, so a child of 5 is produced as plain 5.
                Product = childValue.Value;
                HasProduct = true;
                OnProductChanged();
            }
        }

        private string childPropertyName;
        private Func<T0, T1?> childAccessor;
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
