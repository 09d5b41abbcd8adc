/*
 * Builds WPF ICommand objects whose enabled state follows one or more producers. A single producer
 * is wrapped directly. Two to five producers are first merged into a CompositeProducer whose
 * product is a Tuple, and a lambda unpacks the tuple items back into the consumer's separate
 * arguments. The resulting command can execute only while the producer, or the composite, has a
 * product, and executing it hands that product to the consumer. The WithParameter variants also
 * forward the object WPF passes to Execute; the plain variants discard it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Solridex.WpfPatterns.Commands
{
    [Obsolete("Use Solridex.DataFlows library")]
    public static class CommandFactory
    {
        /// <summary>
        /// Extension form of the one-producer CreateConsumerCommand below. Both build the same
        /// ConsumerCommand, so the command is enabled exactly while producer.HasProduct is true.
        /// </summary>
        public static ICommand ToCommand<T>(
            this IProducer<T> producer,
            Action<T> consumer)
        {
            return new ConsumerCommand<T>(producer, consumer);
        }

        public static ICommand CreateConsumerCommand<T>(
            IProducer<T> producer,
            Action<T> consumer)
        {
            return new ConsumerCommand<T>(producer, consumer);
        }

        public static ICommand CreateConsumerCommand<T0, T1>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            Action<T0, T1> consumer)
        {
            // The composite has a product only when both inputs do. The command therefore stays
            // disabled until producer0 and producer1 each have a product, and losing either one
            // disables it again.
            IProducer<Tuple<T0, T1>> compositeProducer
                = new CompositeProducer<T0, T1>(producer0, producer1);
            // The lambda runs at Execute time on the composite's stored tuple, so the consumer
            // receives the input products as they were when the composite last rebuilt that tuple.
            return new ConsumerCommand<Tuple<T0, T1>>(
                compositeProducer,
                t => consumer(t.Item1, t.Item2));
        }

        public static ICommand CreateConsumerCommand<T0, T1, T2>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            Action<T0, T1, T2> consumer)
        {
            // The composite's three-bit mask must be fully set before the command enables.
            IProducer<Tuple<T0, T1, T2>> compositeProducer
                = new CompositeProducer<T0, T1, T2>(producer0, producer1, producer2);
            return new ConsumerCommand<Tuple<T0, T1, T2>>(
                compositeProducer,
                t => consumer(t.Item1, t.Item2, t.Item3));
        }

        public static ICommand CreateConsumerCommand<T0, T1, T2, T3>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3,
            Action<T0, T1, T2, T3> consumer)
        {
            IProducer<Tuple<T0, T1, T2, T3>> compositeProducer
                = new CompositeProducer<T0, T1, T2, T3>(
                    producer0, producer1, producer2, producer3);
            return new ConsumerCommand<Tuple<T0, T1, T2, T3>>(
                compositeProducer,
                t => consumer(t.Item1, t.Item2, t.Item3, t.Item4));
        }

        public static ICommand CreateConsumerCommand<T0, T1, T2, T3, T4>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3,
            IProducer<T4> producer4,
            Action<T0, T1, T2, T3, T4> consumer)
        {
            // Five producers is the largest number these overloads take; the composite's mask for
            // five inputs is 0x1F.
            IProducer<Tuple<T0, T1, T2, T3, T4>> compositeProducer
                = new CompositeProducer<T0, T1, T2, T3, T4>(
                    producer0, producer1, producer2, producer3, producer4);
            return new ConsumerCommand<Tuple<T0, T1, T2, T3, T4>>(
                compositeProducer,
                t => consumer(t.Item1, t.Item2, t.Item3, t.Item4, t.Item5));
        }

        /// <summary>
        /// The consumer's second argument is the CommandParameter object given to Execute, passed
        /// through unchecked and possibly null. CanExecute ignores it, so the enabled state depends
        /// only on the producer.
        /// </summary>
        public static ICommand CreateConsumerCommandWithParameter<T>(
            IProducer<T> producer,
            Action<T, object> consumer)
        {
            return new ConsumerCommandWithParameter<T>(producer, consumer);
        }

        public static ICommand CreateConsumerCommandWithParameter<T0, T1>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            Action<T0, T1, object> consumer)
        {
            IProducer<Tuple<T0, T1>> compositeProducer
                = new CompositeProducer<T0, T1>(producer0, producer1);
            // Unpacks the tuple and appends the Execute parameter as the last argument.
            return new ConsumerCommandWithParameter<Tuple<T0, T1>>(
                compositeProducer,
                (t, parameter) => consumer(t.Item1, t.Item2, parameter));
        }

        public static ICommand CreateConsumerCommandWithParameter<T0, T1, T2>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            Action<T0, T1, T2, object> consumer)
        {
            IProducer<Tuple<T0, T1, T2>> compositeProducer
                = new CompositeProducer<T0, T1, T2>(producer0, producer1, producer2);
            return new ConsumerCommandWithParameter<Tuple<T0, T1, T2>>(
                compositeProducer,
                (t, parameter) => consumer(t.Item1, t.Item2, t.Item3, parameter));
        }

        public static ICommand CreateConsumerCommandWithParameter<T0, T1, T2, T3>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3,
            Action<T0, T1, T2, T3, object> consumer)
        {
            IProducer<Tuple<T0, T1, T2, T3>> compositeProducer
                = new CompositeProducer<T0, T1, T2, T3>(
                    producer0, producer1, producer2, producer3);
            return new ConsumerCommandWithParameter<Tuple<T0, T1, T2, T3>>(
                compositeProducer,
                (t, parameter) => consumer(t.Item1, t.Item2, t.Item3, t.Item4, parameter));
        }

        public static ICommand CreateConsumerCommandWithParameter<T0, T1, T2, T3, T4>(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3,
            IProducer<T4> producer4,
            Action<T0, T1, T2, T3, T4, object> consumer)
        {
            IProducer<Tuple<T0, T1, T2, T3, T4>> compositeProducer
                = new CompositeProducer<T0, T1, T2, T3, T4>(
                    producer0, producer1, producer2, producer3, producer4);
            return new ConsumerCommandWithParameter<Tuple<T0, T1, T2, T3, T4>>(
                compositeProducer,
                (t, parameter) => consumer(t.Item1, t.Item2, t.Item3, t.Item4, t.Item5, parameter));
        }
    }
}
