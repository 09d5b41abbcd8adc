using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A field whose keyword is not known ([NOTE Left knee]). It keeps its keyword, so writing
    /// it back gives the text it was read from.
    /// </summary>
    public class UnknownField : Field
    {
        /// <summary>
        /// The keyword as written, e.g. NOTE.
        /// </summary>
        public string Keyword { get; set; }

        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            return visitor.VisitAsync(this, cancellationToken);
        }
    }
}
