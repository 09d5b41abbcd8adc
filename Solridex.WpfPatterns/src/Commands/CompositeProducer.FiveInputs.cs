/*
 * Combines five producers into one producer of a five-item Tuple, which has a product only while
 * all five inputs do. Each input owns one bit of productFlags, from producer0 at bit 0 to
 * producer4 at bit 4. The base class compares those flags with the full mask 0x1F passed to its
 * constructor.
 */
using System;

namespace Solridex.WpfPatterns.Commands
{
    internal class CompositeProducer<T0, T1, T2, T3, T4> : CompositeProducer<Tuple<T0, T1, T2, T3, T4>>
    {
        private IProducer<T0> producer0;
        private IProducer<T1> producer1;
        private IProducer<T2> producer2;
        private IProducer<T3> producer3;
        private IProducer<T4> producer4;

        public CompositeProducer(
            IProducer<T0> producer0,
            IProducer<T1> producer1,
            IProducer<T2> producer2,
            IProducer<T3> producer3,
            IProducer<T4> producer4)
            : base(0x1F)
        {
            this.producer0 = producer0;
            this.producer1 = producer1;
            this.producer2 = producer2;
            this.producer3 = producer3;
            this.producer4 = producer4;
            // The flags are seeded from the current inputs before Initialize reads them. If only
            // producer2 lacks a product, the flags are 0x1B, which is not 0x1F, so the composite
            // starts without a product.
            productFlags
                = (producer0.HasProduct ? (1u << 0) : 0)
                | (producer1.HasProduct ? (1u << 1) : 0)
                | (producer2.HasProduct ? (1u << 2) : 0)
                | (producer3.HasProduct ? (1u << 3) : 0)
                | (producer4.HasProduct ? (1u << 4) : 0);
            producer0.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer0, 1u << 0);
            producer1.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer1, 1u << 1);
            producer2.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer2, 1u << 2);
            producer3.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer3, 1u << 3);
            producer4.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer4, 1u << 4);

            Initialize();
        }

        /// <summary>
        /// Runs on every ProductChanged of an input, even when that input's HasProduct did not
        /// flip, so a new value from a still-filled input also rebuilds the tuple.
        /// </summary>
        private void RefreshFlags<T>(IProducer<T> producer, uint bit)
        {
            productFlags = producer.HasProduct
                ? productFlags | bit : productFlags & ~bit;
            CheckFlags();
        }

        public override Tuple<T0, T1, T2, T3, T4> GetProduct()
        {
            return Tuple.Create(
                producer0.Product, producer1.Product, producer2.Product, producer3.Product, producer4.Product);
        }
    }
}
