using System.Threading.Tasks;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// A stretch of markup between two pointers; the start has left gravity and the end right
    /// gravity, so text typed at either edge falls inside.
    /// </summary>
    internal class MarkupRange
    {
        public IMarkupPointer Start { get; set; }

        public IMarkupPointer End { get; set; }

        /// <summary>
        /// The markup positions of Start and End when SavePosition last ran.
        /// </summary>
        public int SavedStart { get; private set; }

        public int SavedEnd { get; private set; }

        /// <summary>
        /// Takes the given pointers as they are.
        /// </summary>
        public static MarkupRange Create(IMarkupPointer start, IMarkupPointer end, bool cling)
        {
            start.SetCling(cling ? 1 : 0);
            end.SetCling(cling ? 1 : 0);
            return new MarkupRange { Start = start, End = end };
        }

        /// <summary>
        /// Takes new pointers at the places of the given ones.
        /// </summary>
        public static MarkupRange Copy(IMarkupPointer start, IMarkupPointer end, bool cling)
        {
            return new MarkupRange { Start = start.CopyMarkupPointer(false, cling), End = end.CopyMarkupPointer(true, cling) };
        }

        public bool IsPositioned()
        {
            return this.Start.IsPositioned() && this.End.IsPositioned();
        }

        public Task SavePosition()
        {
            this.SavedStart = this.Start.GetMarkupPosition();
            this.SavedEnd = this.End.GetMarkupPosition();
            return Task.CompletedTask;
        }
    }
}
