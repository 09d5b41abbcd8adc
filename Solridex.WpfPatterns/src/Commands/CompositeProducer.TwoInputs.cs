/*
 * Two-input composite producer: bits 0 and 1 record which inputs have a product, and the Tuple
 * exists only when both are set, matching the mask 0x3.
 */
using System;

namespace Solridex.WpfPatterns.Commands
{
    internal class CompositeProducer<T0, T1> : CompositeProducer<Tuple<T0, T1>>
    {
        private IProducer<T0> producer0;
        private IProducer<T1> producer1;

        public CompositeProducer(
            IProducer<T0> producer0,
            IProducer<T1> producer1)
            : base(0x3)
        {
            this.producer0 = producer0;
            this.producer1 = producer1;
            productFlags
                = (producer0.HasProduct ? (1u << 0) : 0)
                | (producer1.HasProduct ? (1u << 1) : 0);
            producer0.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer0, 1u << 0);
            producer1.ProductChanged
                += (_0, _1) => RefreshFlags(this.producer1, 1u << 1);

            Initialize();
        }

        /// <summary>
        /// Clearing uses the complement: for bit 0x2 the flags are ANDed with every bit except bit
        /// 1, so the other input's bit stays as it was.
        /// </summary>
        private void RefreshFlags<T>(IProducer<T> producer, uint bit)
        {
            productFlags = producer.HasProduct
                ? productFlags | bit : productFlags & ~bit;
            CheckFlags();
        }

        public override Tuple<T0, T1> GetProduct()
        {
            return Tuple.Create(producer0.Product, producer1.Product);
        }
    }
}
