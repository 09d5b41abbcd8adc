using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;

namespace Solridex.WpfPatterns.Commands
{    
    /// <summary>
    /// Produces a child collection of a parent value if the collection meets a filter criterion.
    /// </summary>
    /// <typeparam name="T0">The type of the parent.</typeparam>
    /// <typeparam name="T1">The type of the child.</typeparam>
    class ChildCollectionFilterProducer<T0, T1> : IProducer<T1>
        where T0 : INotifyPropertyChanged
        where T1 : INotifyCollectionChanged
    {
        /// <summary>
        /// Create a new <see cref="ChildCollectionFilterProducer{T0,T1}"/>, that produces a child collection value resulting from 
        /// the parent value, based on a filter criterion.
        /// </summary>
        /// <param name="parentProducer">The parent of the child collection object.</param>
        /// <param name="childPropertyName">The name of the child collection property, for when the child collection object changes.</param>
        /// <param name="childAccessor">Activates the child collection; may access a child collection or a calculated (form) field collection.</param>
        /// <param name="filter">Determines if the child collection should be produced downstream.</param>
        public ChildCollectionFilterProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T0, T1> childAccessor, Func<T1, bool> filter)
        {
            // Parent and delegates are set before subscribing and refreshing, because the refresh
            // uses them.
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
        /// Both the parent and the child collection subscriptions move together so neither old
        /// source keeps feeding changes.
        /// </summary>
        private void RefreshParent()
        {
            // override previously existing parent product
            var hasParentProductCopy = hasParentProduct;
            // The child collection is detached with its parent; otherwise a stale collection could
            // still change the product.
            if (hasParentProductCopy)
            {
                parentProduct.PropertyChanged -= parentProduct_PropertyChanged;
                DetachChildProduct();
            }

            // produce a new value if we can
            if (parentProducer.HasProduct)
            {
                hasParentProduct = true;

                parentProduct = parentProducer.Product;
                parentProduct.PropertyChanged += parentProduct_PropertyChanged;
                // we are in a possibly different state now if we have a product
                // even if the parent contains the same child collection value as before
                RefreshChild();
            }
            else
            {
                // we might have had a previous product, so clear
                hasParentProduct = false;
                HasProduct = false;
                Product = default(T1);

                // Listeners hear only if a parent existed before.
                if (hasParentProductCopy)
                {
                    // notify product is not valid since this collection has changed from a valid state to no state
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Guarded by the flag so a collection is never unsubscribed twice or after it was cleared.
        /// </summary>
        private void DetachChildProduct()
        {
            if (hasChildProduct)
            {
                hasChildProduct = false;
                childProduct.CollectionChanged -= childProduct_CollectionChanged;
                childProduct = default(T1);
            }
        }

        /// <summary>
        /// A new child collection replaces the old one, which must be detached first.
        /// </summary>
        private void parentProduct_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // if the propertyName is specified as the child
            if (string.Equals(e.PropertyName, childPropertyName))
            {
                DetachChildProduct();
                RefreshChild();
            }
            
        }

        /// <summary>
        /// Assumes any previous child collection was already detached; a second call without
        /// detaching leaves two subscriptions.
        /// </summary>
        private void RefreshChild()
        {
            // we need to re-apply the child accessor to ensure the filter is works upon the
            // property of the child
            var childCollection = childAccessor(parentProduct);
            // reset internal state
            this.childProduct = childCollection;
            // The accessor must not return null, or the subscription below throws.
            hasChildProduct = true;
            // subscribe to this collection to perform future checks
            childProduct.CollectionChanged += childProduct_CollectionChanged;
            CheckChild(childCollection);
        }

        /// <summary>
        /// Any change to the collection reruns the filter against the whole collection.
        /// </summary>
        private void childProduct_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CheckChild(childProduct);
        }

        /// <summary>
        /// A pass always raises ProductChanged so listeners see every change to a still-passing
        /// collection; a fail raises only when a product existed before.
        /// </summary>
        private void CheckChild(T1 child)
        {
            // save state prior to possible change
            bool hasProduct = HasProduct;

            if (!filter(child))
            {
                Product = default(T1);
                HasProduct = false;
                if (hasProduct)
                {
                    // notify product is not valid since this collection has changed from a valid state to no state
                    OnProductChanged();
                }
            }
            else
            {
                Product = child;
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
        private bool hasChildProduct = false;
        private T1 childProduct;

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
