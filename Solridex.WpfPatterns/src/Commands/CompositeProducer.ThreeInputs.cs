/*
 * Three-input composite producer with mask 0x7. The tuple is built from the inputs' current
 * products only while every input has one.
 */
using System;

namespace Solridex.WpfPatterns.Commands
{
    internal class CompositeProducer<T0, T1, T2> : CompositeProducer<Tuple<T0, T1, T2>>
    {
        private IProducer<T0> producer0;
        private IProducer<T1> producer1;
        private IProducer<T2> producer2;

        public CompositeProducer(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2)
            : base(0x7)
        {
            this.producer0 = producer0;
            this.producer1 = producer1;
            this.producer2 = producer2;
            // With inputs 0 and 2 filled, the flags are 0x5. When producer1 fills, RefreshFlags
            // ORs in 0x2, the flags reach 0x7, and CheckFlags publishes the tuple.
            productFlags
                = (producer0.HasProduct ? (1u << 0) : 0)
                | (producer1.HasProduct ? (1u << 1) : 0)
                | (producer2.HasProduct ? (1u << 2) : 0);
            producer0.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer0, 1u << 0);
            producer1.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer1, 1u << 1);
            producer2.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer2, 1u << 2);

            Initialize();
        }

        /// <summary>
        /// Sets the input's bit when it has a product and clears it otherwise, then lets the base
        /// class decide whether the composite's state changed.
        /// </summary>
        private void RefreshFlags<T>(IProducer<T> producer, uint bit)
        {
            productFlags = producer.HasProduct
                ? productFlags | bit : productFlags & ~bit;
            CheckFlags();
        }

        public override Tuple<T0, T1, T2> GetProduct()
        {
            return Tuple.Create(producer0.Product, producer1.Product, producer2.Product);
        }
    }
}
