using Solridex.DataFlow.Flows;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Solridex.DataFlow
{
    /// <summary>
    /// The operators that build flows on flows. Each result stops while its input is stopped.
    /// </summary>
    public static class FlowExtensions
    {
        public static IFlow<R> Select<T, R>(this IFlow<T> flow, Func<T, R> selector)
        {
            return new MappedFlow<T, R>(flow, value => true, selector);
        }

        /// <summary>
        /// Flows the values that pass test, and is stopped while a value fails it.
        /// </summary>
        public static IFlow<T> Filter<T>(this IFlow<T> flow, Func<T, bool> test)
        {
            return new MappedFlow<T, T>(flow, test, value => value);
        }

        public static IFlow<bool> IsTrue(this IFlow<bool> flow)
        {
            return flow.Filter(value => value);
        }

        /// <summary>
        /// A null value counts as false.
        /// </summary>
        public static IFlow<bool> IsTrue(this IFlow<bool?> flow)
        {
            return new MappedFlow<bool?, bool>(flow, value => value == true, value => true);
        }

        public static IFlow<string> IsNotNullOrEmpty(this IFlow<string> flow)
        {
            return flow.Filter(value => !string.IsNullOrEmpty(value));
        }

        /// <summary>
        /// Flows accessor(parent), again each time the parent raises PropertyChanged for
        /// propertyName.
        /// </summary>
        public static IFlow<P> Property<T, P>(this IFlow<T> flow, string propertyName, Func<T, P> accessor)
            where T : INotifyPropertyChanged
        {
            return new PropertyFlow<T, P>(flow, propertyName, accessor);
        }

        public static IFlow<P> PropertyNotNull<T, P>(this IFlow<T> flow, string propertyName, Func<T, P> accessor)
            where T : INotifyPropertyChanged
            where P : class
        {
            return flow.Property(propertyName, accessor).Filter(value => value != null);
        }

        /// <summary>
        /// Flows the property's value, unwrapped, while it has one.
        /// </summary>
        public static IFlow<P> PropertyHasValue<T, P>(this IFlow<T> flow, string propertyName, Func<T, P?> accessor)
            where T : INotifyPropertyChanged
            where P : struct
        {
            return new MappedFlow<P?, P>(flow.Property(propertyName, accessor), value => value.HasValue, value => value.Value);
        }

        public static IFlow<P> PropertyEquals<T, P>(this IFlow<T> flow, string propertyName, Func<T, P> accessor, P value)
            where T : INotifyPropertyChanged
        {
            return flow.Property(propertyName, accessor).Filter(child => EqualityComparer<P>.Default.Equals(value, child));
        }

        public static IFlow<P> FilterProperty<T, P>(this IFlow<T> flow, string propertyName, Func<T, P> accessor, Func<P, bool> test)
            where T : INotifyPropertyChanged
        {
            return flow.Property(propertyName, accessor).Filter(test);
        }

        /// <summary>
        /// Flows the collection again on each change of its content.
        /// </summary>
        public static IFlow<T> CollectionChanged<T>(this IFlow<T> flow)
            where T : INotifyCollectionChanged
        {
            return new CollectionChangedFlow<T>(flow);
        }

        /// <summary>
        /// Flows the item's position while both flow and the collection holds the item. The
        /// position is computed again whenever either flow changes; put CollectionChanged before
        /// this to follow changes of the collection's content.
        /// </summary>
        public static IFlow<CollectionPosition> Position<TCollection, TItem>(this IFlow<TCollection> collectionFlow, IFlow<TItem> itemFlow)
            where TCollection : IList<TItem>
        {
            return FlowFactory.Join(collectionFlow, itemFlow)
                .Select(pair => new CollectionPosition(pair.Item1.IndexOf(pair.Item2), pair.Item1.Count))
                .Filter(position => position.Index >= 0);
        }

        /// <summary>
        /// Calls flowing with each value and stopped on each stop of the flow.
        /// </summary>
        public static void Attach<T>(this IFlow<T> flow, Action<T> flowing, Action stopped)
        {
            flow.Attach(new ActionFlowMeter<T>(flowing, stopped));
        }
    }
}
