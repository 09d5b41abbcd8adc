/*
 * Tracks a list supplied by one producer and an item supplied by another, and exposes a
 * ListPosition product. CheckProduct is called whenever the list is replaced, its contents change,
 * or the item changes. The CollectionChanged subscription moves to each new list, so only the
 * current list can trigger it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Solridex.WpfPatterns.Commands
{
    /// <summary>
    /// Immutable pair of Index and Count: the readonly fields are set only through the constructor,
    /// or are zero in a default value.
    /// </summary>
    public struct ListPosition
    {
        public readonly int Index;
        public readonly int Count;

        public ListPosition(int index, int count)
        {
            Index = index;
            Count = count;
        }
    }

    internal partial class ListPositionProducer<T0, T1> : IProducer<ListPosition>
        where T0 : INotifyCollectionChanged, IList<T1>
    {
        public ListPosition Product { get; private set; }
        public bool HasProduct { get; private set; }
        public event EventHandler ProductChanged;

        private readonly IProducer<T0> collectionProducer;
        private readonly IProducer<T1> itemProducer;
        private bool hasCollection;
        private T0 collection;

        public ListPositionProducer(
            IProducer<T0> collectionProducer,
            IProducer<T1> itemProducer)
        {
            this.collectionProducer = collectionProducer;
            collectionProducer.ProductChanged += this.collectionProducer_ProductChanged;
            this.itemProducer = itemProducer;
            itemProducer.ProductChanged += this.itemProducer_ProductChanged;

            // Both producer subscriptions exist before this first call, so the initial list is
            // hooked up and CheckProduct runs once on the current inputs.
            OnNewCollection();
        }

        private void collectionProducer_ProductChanged(object sender, EventArgs e)
        {
            OnNewCollection();
        }

        private void OnNewCollection()
        {
            // Detach from the previous list first. Otherwise a replaced list would keep calling
            // CheckProduct and keep this producer referenced through its event.
            if (hasCollection)
            {
                collection.CollectionChanged -= this.OnCollectionChanged;
            }

            if (collectionProducer.HasProduct)
            {
                hasCollection = true;
                collection = collectionProducer.Product;
                collection.CollectionChanged += this.OnCollectionChanged;
            }
            else
            {
                hasCollection = false;
                collection = default(T0);
            }

            CheckProduct();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CheckProduct();
        }

        private void itemProducer_ProductChanged(object sender, EventArgs e)
        {
            CheckProduct();
        }

        private void OnProductChanged()
        {
            if (ProductChanged != null) ProductChanged(this, EventArgs.Empty);
        }
    }
}
