namespace Solridex.DataFlow
{
    /// <summary>
    /// An item's index in a collection together with the collection's count at that time.
    /// </summary>
    public struct CollectionPosition
    {
        public readonly int Index;
        public readonly int Count;

        public CollectionPosition(int index, int count)
        {
            this.Index = index;
            this.Count = count;
        }
    }
}
