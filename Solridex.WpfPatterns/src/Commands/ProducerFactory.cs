/*
 * Entry points for building producer chains. Each method constructs one producer type and returns
 * it as IProducer, so callers can compose them, for example a value, then a child property, then a
 * filter, then a command. Several methods come in pairs that build the identical producer and
 * differ only in name. CreateChildItemEqualsProducer and the CreateComposite overloads take the
 * producer as a plain argument, not as an extension receiver.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Solridex.WpfPatterns.Commands
{
    [Obsolete("Use Solridex.DataFlows library")]
    public static class ProducerFactory
    {
        /// <summary>
        /// The result has a product only while the parent has one and childAccessor returns
        /// non-null for it. It re-reads the child when the parent producer changes, or when the
        /// parent object raises PropertyChanged with a name exactly equal to childPropertyName. A
        /// misspelled name therefore misses child changes.
        /// </summary>
        public static IProducer<T1> CreateChildNotNull<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor)
            where T0 : INotifyPropertyChanged
            where T1 : class
        {
            return new ChildNotNullProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor);
        }

        public static IProducer<T1> ToChildNotNullProducer<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor)
            where T0 : INotifyPropertyChanged
            where T1 : class
        {
            return new ChildNotNullProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor);
        }

        /// <summary>
        /// Because of T1?, the accessor can return a nullable value while the resulting producer is
        /// typed by the underlying struct.
        /// </summary>
        public static IProducer<T1> ToChildHasValueProducer<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1?> childAccessor)
            where T0 : INotifyPropertyChanged
            where T1 : struct
        {
            return new ChildHasValueProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor);
        }

        public static IProducer<T1> CreateChildEquals<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor,
            T1 value)
            where T0 : INotifyPropertyChanged
            where T1 : IEquatable<T1>
        {
            return new ChildEqualsProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor, value);
        }

        public static IProducer<T1> ToChildEqualsProducer<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor,
            T1 value)
            where T0 : INotifyPropertyChanged
            where T1 : IEquatable<T1>
        {
            return new ChildEqualsProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor, value);
        }

        public static IProducer<T1> CreateChildFilter<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor,
            Func<T1, bool> filter)
            where T0 : INotifyPropertyChanged
        {
            return new ChildFilterProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor, filter);
        }

        public static IProducer<T1> ToChildFilterProducer<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor,
            Func<T1, bool> filter)
            where T0 : INotifyPropertyChanged
        {
            return new ChildFilterProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor, filter);
        }

        /// <summary>
        /// Works over a collection of items rather than a single child. T0 must raise
        /// CollectionChanged and hold T1 items, each of which raises PropertyChanged, and the
        /// product is typed as a sequence of T1.
        /// </summary>
        public static IProducer<IEnumerable<T1>> CreateChildItemEqualsProducer<T0, T1, T2>(
            IProducer<T0> parentProducer,
            string childItemPropertyName,
            Func<T1, T2> childItemAccessor,
            T2 value)
            where T0 : INotifyCollectionChanged, ICollection<T1>
            where T1 : INotifyPropertyChanged
            where T2 : IEquatable<T2>
        {
            return new ChildItemEqualsProducer<T0, T1, T2>(
                parentProducer, childItemPropertyName, childItemAccessor, value);
        }

        public static IProducer<IEnumerable<T1>> ToChildItemEqualsProducer<T0, T1, T2>(
            this IProducer<T0> parentProducer,
            string childItemPropertyName,
            Func<T1, T2> childItemAccessor,
            T2 value)
            where T0 : INotifyCollectionChanged, ICollection<T1>
            where T1 : INotifyPropertyChanged
            where T2 : IEquatable<T2>
        {
            return new ChildItemEqualsProducer<T0, T1, T2>(
                parentProducer, childItemPropertyName, childItemAccessor, value);
        }

        /// <summary>
        /// T1 must raise CollectionChanged, so the child is itself an observable collection. The
        /// filter takes that collection object as a whole, not its items.
        /// </summary>
        public static IProducer<T1> ChildCollectionFilter<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor,
            Func<T1, bool> filter)
            where T0 : INotifyPropertyChanged
            where T1 : INotifyCollectionChanged
        {
            return new ChildCollectionFilterProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor, filter);
        }

        public static IProducer<T1> ToChildCollectionFilterProducer<T0, T1>(
            this IProducer<T0> parentProducer,
            string childPropertyName,
            Func<T0, T1> childAccessor,
            Func<T1, bool> filter)
            where T0 : INotifyPropertyChanged
            where T1 : INotifyCollectionChanged
        {
            return new ChildCollectionFilterProducer<T0, T1>(
                parentProducer, childPropertyName, childAccessor, filter);
        }

        /// <summary>
        /// A composite has a product only while every input does, and its Tuple holds one item per
        /// input, in argument order.
        /// </summary>
        public static IProducer<Tuple<T0, T1>> CreateComposite<T0, T1>(
            IProducer<T0> producer0,
            IProducer<T1> producer1)
        {
            return new CompositeProducer<T0, T1>(producer0, producer1);
        }

        public static IProducer<Tuple<T0, T1, T2>> CreateComposite<T0, T1, T2>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2)
        {
            return new CompositeProducer<T0, T1, T2>(producer0, producer1, producer2);
        }

        public static IProducer<Tuple<T0, T1, T2, T3>> CreateComposite<T0, T1, T2, T3>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3)
        {
            return new CompositeProducer<T0, T1, T2, T3>(
                producer0, producer1, producer2, producer3);
        }

        public static IProducer<Tuple<T0, T1, T2, T3, T4>> CreateComposite<T0, T1, T2, T3, T4>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3,
            IProducer<T4> producer4)
        {
            return new CompositeProducer<T0, T1, T2, T3, T4>(
                producer0, producer1, producer2, producer3, producer4);
        }

        /// <summary>
        /// Wraps a fixed value. The container is filled before anyone can subscribe, so the
        /// producer reports HasProduct from the start. Because it is returned as
        /// IProducer&lt;T&gt;, callers cannot Empty it without a cast.
        /// </summary>
        public static IProducer<T> ToProducer<T>(this T contents)
        {
            Container<T> c = new Container<T>();
            c.Fill(contents);
            return c;
        }

        /// <summary>
        /// The test runs on each parent product, and a product that fails it leaves the result with
        /// no product.
        /// </summary>
        public static IProducer<T> Filter<T>(this IProducer<T> producer, Func<T, bool> test)
        {
            return new FilteredProducer<T>(producer, test);
        }

        /// <summary>
        /// T0 must be both an observable collection and an IList of the item type, so the list and
        /// item types match. The result is re-checked when the list, its contents or the item
        /// changes.
        /// </summary>
        public static IProducer<ListPosition> PositionOf<T0, T1>(
            this IProducer<T0> collectionProducer,
            IProducer<T1> itemProducer)
            where T0 : INotifyCollectionChanged, IList<T1>
        {
            return new ListPositionProducer<T0, T1>(collectionProducer, itemProducer);
        }
    }
}
