using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A template field of a document, such as [FIELD Patient Name], that the transcriptionist
    /// jumps to and fills. The concrete class says what kind of field it is; the functions say how
    /// it is filled (caption, default, casing, discrete data...). BracketedFieldParser turns a
    /// field into its bracket text and back.
    /// </summary>
    public abstract class Field
    {
        /// <summary>
        /// The name shown to the user when the field is filled; null when the field has none.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The functions in the order they are written; each fill pass applies them in this order.
        /// </summary>
        public IList<FieldFunction> Functions { get; set; } = new List<FieldFunction>();

        public abstract void ApplyVisitor(IFieldVisitor visitor);

        public abstract Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken);
    }
}
