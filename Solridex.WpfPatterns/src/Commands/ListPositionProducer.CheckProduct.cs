namespace Solridex.WpfPatterns.Commands
{
    internal partial class ListPositionProducer<T0, T1>
    {
        /// <summary>
        /// Recomputes the item's position; raises ProductChanged whenever a position is produced,
        /// and when a position is withdrawn that was held before.
        /// </summary>
        private void CheckProduct()
        {
            int index = (hasCollection && itemProducer.HasProduct) ? collection.IndexOf(itemProducer.Product) : -1;
            if (index >= 0)
            {
                Product = new ListPosition(index, collection.Count);
                HasProduct = true;
                OnProductChanged();
                return;
            }

            bool hadProduct = HasProduct;
            HasProduct = false;
            Product = default(ListPosition);
            if (hadProduct) OnProductChanged();
        }
    }
}
