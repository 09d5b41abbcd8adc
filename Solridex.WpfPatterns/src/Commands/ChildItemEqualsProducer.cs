using Solridex.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;

namespace Solridex.WpfPatterns.Commands
{
    // <summary>
    // Produces a collection of objects that are in a parent collection that match a property condition.
    // </summary>
    // <typeparam name="T0">The type of the parent collection.</typeparam>
    // <typeparam name="T1">The type of the child objects.</typeparam>
    // <typeparam name="T2">The type of the child's property.</typeparam>
    class ChildItemEqualsProducer<T0, T1, T2> : IProducer<IEnumerable<T1>>
        where T0 : INotifyCollectionChanged, ICollection<T1>
        where T1 : INotifyPropertyChanged
        where T2 :IEquatable<T2>
    {
        // <summary>
        // Create a new <see cref="ChildItemEqualsProducer{T0,T1,T2}" paramref="childPropertyName"/> based upon the value of <paramref name="childAccessor"/> equaling <paramref name="comparisonValue"/>.
        // </summary>
        // <param name="parentProducer">The parent collection that may contain a matching item; replaces any existing parent collection.</param>
        // <param name="childPropertyName">The name of the child property, for when the child object changes.</param>
        // <param name="childAccessor">Activates the child; may access a child or a calculated (form) field.</param>
        // <param name="comparisonValue">The value of the child that must match to be included in the produced collection.</param>
        public ChildItemEqualsProducer(IProducer<T0> parentProducer, string childPropertyName, Func<T1, T2> childAccessor, T2 comparisonValue)
        {
            this.childPropertyName = childPropertyName;
            this.childAccessor = childAccessor;
            this.comparisonValue = comparisonValue;

            // Holds the items whose accessed value currently equals comparisonValue; a set, so
            // adding an item twice has no effect.
            producedItems = new HashSet<T1>();
            // Every item with a handler attached, matched or not, so all of them can be detached
            // on reset.
            registeredItems = new HashSet<T1>();

            // Subscribed before the first OnNewCollection so later parent changes are not missed.
            parentProducer.ProductChanged += parentProducer_ProductChanged;
            this.parentProducer = parentProducer;
            // Starts empty so the first product, if any, is announced as a change.
            HasProduct = false;
            Product = Enumerable.Empty<T1>();
            // Builds the initial filtered set from whatever the parent already holds.
            OnNewCollection();
            
        }

        private void parentProducer_ProductChanged(object sender, EventArgs e)
        {
            // we received a new parent collection
            OnNewCollection();
        }

        /// <summary>
        /// Swaps the parent collection subscription; the old collection must be detached first or
        /// its changes keep altering this product.
        /// </summary>
        private void OnNewCollection()
        {
            var hasParentProductCopy = hasParentProduct;
            if (hasParentProductCopy)
            {
                parentProduct.CollectionChanged -= parentProduct_CollectionChanged;
            }

            // A missing parent product empties the product, and listeners are told only if there
            // was a product before.
            if (parentProducer.HasProduct)
            {
                hasParentProduct = true;

                // refresh on a new parent collection
                parentProduct = parentProducer.Product;
                parentProduct.CollectionChanged += parentProduct_CollectionChanged;
                OnCollectionReset();
            }
            else
            {
                hasParentProduct = false;
                var productCopy = HasProduct;
                ResetItems();
                // only raises HasProduct changed if the resulting collection has a product now
                if (productCopy)
                {
                    // notify product is not valid since this collection has changed from a valid state to no state
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Rebuilds the filtered set from the whole parent collection, attaching to every item
        /// again.
        /// </summary>
        private void OnCollectionReset()
        {
            // Read before ResetItems so a product going from some items to none is still
            // announced.
            var hasProductCopy = HasProduct;
            ResetItems();
            // this broadening does not strictly limit the amount of activity, but its updating
            // subscribers to no-longer-possible activity can be caught long before user-facing execution
            if (parentProduct.Count != 0 && parentProduct.Aggregate(false, (includedAny, item) => includedAny | AddChild(item)) || hasProductCopy)
            {
                // notify product has been produced
                OnProductChanged();
            }
        }

        /// <summary>
        /// Each item change updates the set incrementally; Move is ignored.
        /// </summary>
        private void parentProduct_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // New items are subscribed and tested; listeners hear only if at least one
                // matched.
                case NotifyCollectionChangedAction.Add:
                    // refresh the item when a new collection item is created, in case
                    // the new item is a copy of another item containing the term
                    bool added = false;
                    foreach (T1 newItem in e.NewItems)
                    {
                        added |= AddChild(newItem);
                    }
                    if (added)
                    {
                        // notify product has been produced
                        OnProductChanged();
                    }
                    break;
                // Removed items are unsubscribed and dropped from the product; a change is raised
                // only if one had been included.
                case NotifyCollectionChangedAction.Remove:
                    //stop watching the removed item if it was produced by this class
                    bool removed = false;
                    foreach (T1 oldItem in e.OldItems)
                    {
                        removed |= RemoveChild(oldItem);
                    }
                    if (removed)
                    {
                        // notify product is no longer in sync, since it was a parent of this producer
                        OnProductChanged();
                    }
                    break;
                // Replace is not handled and throws to the collection's caller.
                case NotifyCollectionChangedAction.Replace:
                    throw new NotImplementedException("ChildItemEqualsProducer does not implement NotifyCollectionChangedAction.Replace");
                // A Reset from the parent rebuilds the filtered set from scratch.
                case NotifyCollectionChangedAction.Reset:
                    OnCollectionReset();
                    break;
            }
            
        }

        /// <summary>
        /// Detaches from every watched item so discarded items no longer hold this producer alive.
        /// </summary>
        private void ResetItems()
        {
            // unsubscribe from registered items
            foreach (T1 item in registeredItems)
            {
                item.PropertyChanged -= ChildItem_PropertyChanged;
            }

            registeredItems.Clear();
            producedItems.Clear();
        }

        /// <summary>
        /// Only the named property triggers a recheck; other changes on the item are ignored.
        /// </summary>
        private void ChildItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // if the child item changed in the property we care about, refresh the child
            if (string.Equals(e.PropertyName, childPropertyName))
            {
                T1 item = (T1)sender;
                if(RefreshChild(item)) {
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Returns true only when the item's membership actually changed, so no event fires when it
        /// stays in or out.
        /// </summary>
        private bool RefreshChild(T1 item)
        {
            // pull this child
            var childValue = childAccessor(item);
            if (!comparisonValue.Equals(childValue))
            {
                return producedItems.Remove(item);
            }
            else
            {
                return producedItems.Add(item);
            }
        }

        /// <summary>
        /// Attaching twice would call the handler twice per change, so a duplicate item in the
        /// parent is watched twice.
        /// </summary>
        private bool AddChild(T1 item)
        {
            item.PropertyChanged += ChildItem_PropertyChanged;
            registeredItems.Add(item);

            return RefreshChild(item);
        }

        /// <summary>
        /// Rereads the value at removal; an item whose value moved away earlier has already left
        /// the product.
        /// </summary>
        private bool RemoveChild(T1 item)
        {
            item.PropertyChanged -= ChildItem_PropertyChanged;
            registeredItems.Remove(item);

            // pull this child directly
            var childValue = childAccessor(item);
            // we need to make sure it was included in the collection before we remove it
            // this is because if it wasn't produced, removing it may cause a containing application
            // to check if there is a production; but there won't be, ending in a loop
            if (comparisonValue.Equals(childValue))
            {
                return producedItems.Remove(item);
            }
            return false;
        }

        /// <summary>
        /// Publishes a snapshot list, so later changes to the set do not alter what listeners
        /// already hold.
        /// </summary>
        private void OnProductChanged()
        {
            // populate collection
            if (producedItems.Count == 0)
            {
                Product = Enumerable.Empty<T1>();
                HasProduct = false;
            }
            else
            {
                Product = producedItems.ToList();
                HasProduct = true;
            }

            // notify subscribers
            if (ProductChanged != null)
            {
                ProductChanged(this, EventArgs.Empty);
            }
        }

        private string childPropertyName;
        private Func<T1, T2> childAccessor;
        private T2 comparisonValue;
        private IProducer<T0> parentProducer;
        private bool hasParentProduct = false;
        private T0 parentProduct;

        private HashSet<T1> producedItems;
        private HashSet<T1> registeredItems;

        #region IProducer<IEnumerable<T1>> Members

        public IEnumerable<T1> Product { get; private set; }

        public bool HasProduct { get; private set; }

        public event EventHandler ProductChanged;

        #endregion
    }
}
