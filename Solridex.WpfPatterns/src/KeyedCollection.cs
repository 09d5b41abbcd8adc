using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;

namespace Solridex.WpfPatterns
{
    /// <summary>
    /// Acts as a collection and exposes <see cref="Keys"/> property as aggregate <see cref="Items"/>, referenced by their <see cref="KeyMember"/> values.
    /// Will change <see cref="Items"/> if <see cref="Keys"/> implements <see cref="INotifyCollectionChanged"/>.
    /// Will change <see cref="Items"/> if any Items sequence implements <see cref="INotifyCollectionChanged"/>.
    /// Will change <see cref="Items"/> if any items in <see cref="Items"/> implements <see cref="INotifyPropertyChanged"/>, and the <see cref="KeyMember"/> value changes.
    /// </summary>
    public class KeyedCollection : Freezable, System.Collections.IEnumerable, INotifyCollectionChanged
    {
        /// <summary>
        /// Holds the aligned items in key order; it is what enumeration and change notifications
        /// expose.
        /// </summary>
        private List<object> collection = new List<object>();
        /// <summary>
        /// Maps each key value, read through KeyMember, to its item; rebuilt on every reset.
        /// </summary>
        private Dictionary<object, object> mapping = new Dictionary<object, object>();

        /// <summary>
        /// Required by Freezable so WPF can clone the object; the clone starts empty and refills
        /// from its copied dependency properties.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new KeyedCollection();
        }

        /// <summary>
        /// Converts <paramref name="key"/> into its mapped item within this <see cref="KeyedCollection"/>.
        /// </summary>
        /// <param name="key">The key reference in <see cref="Keys"/>.</param>
        /// <returns>
        /// The item in <see cref="Items"/> whose <see cref="KeyMember"/> value equals <paramref name="key"/> if one exists;
        /// a new placeholder object otherwise.
        /// </returns>
        private object GetItemForKey(object key)
        {
            // A key with no matching item still takes a slot, so the aligned list keeps the same
            // count and order as Keys.
            object bound;
            // if the key was mapped
            if (!mapping.TryGetValue(key, out bound))
            {
                // generate a connected result anyway
                bound = new object();
            }
            // A fresh placeholder never equals any other, so a missing key cannot be confused with
            // a real item.
            return bound;
        }

        /// <summary>
        /// Generates a new aggregate <see cref="Items"/> collection from the current state of the keys and items collections.
        /// </summary>
        private void ResetCollection()
        {
            // The existing lists are cleared in place, so enumerators handed out earlier are
            // invalidated by any reset.
            var collectionCopy = collection;
            collectionCopy.Clear();
            var mappingCopy = mapping;
            mappingCopy.Clear();
            var keysCopy = Keys;
            var itemsCopy = Items;
            string keyMemberCopy = KeyMember;

            // With any of the three inputs missing, the aligned list is left empty but a Reset is
            // still raised.
            if (keysCopy != null && itemsCopy != null && !string.IsNullOrEmpty(KeyMember))
            {
                // Every item must implement INotifyPropertyChanged or the cast in this loop
                // throws.
                foreach (INotifyPropertyChanged item in itemsCopy)
                {
                    // create a binding to the KeyMember property of item
                    Binding keyBinding = new Binding(keyMemberCopy) { Source = item };
                    // evaluate the keyBinding in the context of this object, detaching the binding immediately
                    object key = keyBinding.GetValue<object>();

                    // map the key value to the item
                    if (key != null && !mappingCopy.ContainsKey(key))
                    {
                        mappingCopy.Add(key, item);
                    }
                }

                // Keys is typed as object and is cast here, so a non-enumerable Keys value throws.
                foreach (object key in (System.Collections.IEnumerable)keysCopy)
                {
                    // Duplicate keys map to the same item, so that item appears once per matching
                    // key.
                    object item = GetItemForKey(key);

                    collectionCopy.Add(item);
                }
            }

            // Always raised, so listeners rebuild even when the contents did not change.
            OnNotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Typed as object so any enumerable can be bound; only those that also raise collection
        /// changes are tracked incrementally.
        /// </summary>
        public static readonly DependencyProperty KeysProperty =
            DependencyProperty.Register("Keys",
                typeof(object), typeof(KeyedCollection),
                new FrameworkPropertyMetadata(null,
                    Keys_PropertyChanged));

        /// <summary>
        /// Moves the collection-change subscription from the old Keys to the new one before
        /// rebuilding, so only the current Keys feeds updates.
        /// </summary>
        private static void Keys_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var collection = (KeyedCollection)d;

            var oldCollectionChanged = e.OldValue as INotifyCollectionChanged;
            if (oldCollectionChanged != null)
            {
                oldCollectionChanged.CollectionChanged -= collection.Keys_CollectionChanged;
            }

            var newCollectionChanged = e.NewValue as INotifyCollectionChanged;
            if (newCollectionChanged != null)
            {
                newCollectionChanged.CollectionChanged += collection.Keys_CollectionChanged;
            }

            collection.ResetCollection();
        }

        /// <summary>
        /// Add and Remove are patched in place at the same indexes as the Keys change; every other
        /// action falls back to a full rebuild.
        /// </summary>
        private void Keys_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // The aligned list must already match Keys index for index, or these inserts land
                // in the wrong slots.
                case NotifyCollectionChangedAction.Add:

                    List<object> newBoundItems = new List<object>();
                    // With three keys inserted at 2, the items go in at 2, 3 and 4, matching the
                    // source positions.
                    int index = e.NewStartingIndex;
                    foreach (object newItem in e.NewItems)
                    {
                        // look up the item mapped to each new key
                        object bound = GetItemForKey(newItem);

                        newBoundItems.Add(bound);

                        // insert the bound item into collection
                        collection.Insert(index++, bound);
                    }

                    // notify subscribers
                    OnNotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newBoundItems, e.NewStartingIndex));
                    break;
                // Removal reuses one index because each RemoveAt shifts the rest down; removing
                // two keys at 1 takes index 1 twice.
                case NotifyCollectionChangedAction.Remove:

                    if (Items == null || string.IsNullOrEmpty(KeyMember))
                    {
                        break;
                    }
                    List<object> oldBoundItems = new List<object>();
                    index = e.OldStartingIndex;
                    foreach (object oldItem in e.OldItems)
                    {
                        object boundItem = collection[index];
                        collection.RemoveAt(index);

                        oldBoundItems.Add(boundItem);
                    }

                    // notify subscribers
                    OnNotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldBoundItems, e.OldStartingIndex));
                    break;
                default:
                    // kind of heavy handed, but if it is not Add or Remove, we have to do a complete regeneration
                    ResetCollection();
                    break;
            }
        }

        /// <summary>
        /// Converts <see cref="Keys"/> (<see cref="object"/>) into bound items within this <see cref="DataContext"/> or any outer <see cref="DataContext"/>.
        /// </summary>
        public object Keys
        {
            get { return GetValue(KeysProperty); }
            set { SetValue(KeysProperty, value); }
        }

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items",
                typeof(IEnumerable<INotifyPropertyChanged>), typeof(KeyedCollection),
                new FrameworkPropertyMetadata(null,
                    Items_PropertyChanged));

        /// <summary>
        /// Swaps the Items subscription and rebuilds, since any Items change can alter the key
        /// mapping.
        /// </summary>
        private static void Items_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var collection = (KeyedCollection)d;

            var oldCollectionChanged = e.OldValue as INotifyCollectionChanged;
            if (oldCollectionChanged != null)
            {
                oldCollectionChanged.CollectionChanged -= collection.Items_CollectionChanged;
            }

            var newCollectionChanged = e.NewValue as INotifyCollectionChanged;
            if (newCollectionChanged != null)
            {
                newCollectionChanged.CollectionChanged += collection.Items_CollectionChanged;
            }

            collection.ResetCollection();
        }

        /// <summary>
        /// Any change to Items, even a single add, rebuilds the whole map and the aligned list.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ResetCollection();
        }

        /// <summary>
        /// Converts <see cref="Items"/> (<see cref="INotifyPropertyChanged"/>'s) into key-value pairs, where the key is the value of <see cref="KeyMember"/> of an item in <see cref="Items"/>.
        /// </summary>
        public IEnumerable<INotifyPropertyChanged> Items
        {
            get { return (IEnumerable<INotifyPropertyChanged>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// A property path evaluated against each item through a binding, so nested paths work as
        /// well as simple names.
        /// </summary>
        public static readonly DependencyProperty KeyMemberProperty =
            DependencyProperty.Register("KeyMember",
                typeof(string), typeof(KeyedCollection),
                new FrameworkPropertyMetadata(null,
                    KeyMember_PropertyChanged));

        /// <summary>
        /// The key used for every item changes, so the whole mapping is rebuilt.
        /// </summary>
        private static void KeyMember_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var collection = (KeyedCollection)d;
            collection.ResetCollection();
        }

        /// <summary>
        /// Gets or sets the name of the property to use to retrieve the key value from an item in <see cref="Items"/>.
        /// </summary>
        public string KeyMember
        {
            get { return (string)GetValue(KeyMemberProperty); }
            set { SetValue(KeyMemberProperty, value); }
        }

        #region INotifyCollectionChanged Members

        /// <summary>
        /// Raised synchronously from inside the property and collection handlers, on the thread
        /// that changed the source.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnNotifyCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerates the live list; a change raised during enumeration invalidates the enumerator.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        #endregion
    }
}
