/*
 * Passes the parent producer's product through only when it satisfies the test; otherwise this
 * producer has no product. The test is re-run on each parent change, and the constructor
 * subscribes before the first evaluation.
 */
using System;

namespace Solridex.WpfPatterns.Commands
{
    internal class FilteredProducer<T0> : IProducer<T0>
    {
        public T0 Product { get; private set; }
        public bool HasProduct { get; private set; }
        public event EventHandler ProductChanged;

        private IProducer<T0> parentProducer;
        private Func<T0, bool> test;

        public FilteredProducer(
            IProducer<T0> parentProducer,
            Func<T0, bool> test)
        {
            this.parentProducer = parentProducer;
            this.test = test;
            parentProducer.ProductChanged += this.parentProducer_ProductChanged;
            RefreshParent();
        }

        private void parentProducer_ProductChanged(object sender, EventArgs e)
        {
            RefreshParent();
        }

        private void RefreshParent()
        {
            bool initialHasProduct = HasProduct;

            // With the test x > 0: a parent value of 5 gives product 5 and an event. A parent
            // value of -1 clears the product and raises, because a product existed. A parent value
            // of -2 then clears it again silently.
            if (parentProducer.HasProduct)
            {
                T0 product = parentProducer.Product;

                // A passing value always raises ProductChanged, even if it equals the previous
                // product, so downstream composites rebuild their tuples.
                if (test(product))
                {
                    Product = product;
                    HasProduct = true;
                    OnProductChanged();
                }
                else
                {
                    Product = default(T0);
                    HasProduct = false;

                    if (initialHasProduct)
                    {
                        OnProductChanged();
                    }
                }
            }
            else
            {
                Product = default(T0);
                HasProduct = false;

                if (initialHasProduct)
                {
                    OnProductChanged();
                }
            }
        }

        private void OnProductChanged()
        {
            if (ProductChanged != null) ProductChanged(this, EventArgs.Empty);
        }
    }
}
