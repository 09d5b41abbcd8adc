/*
 * Marks a current-date field that adds no members to Field. Each visitor overload passes this
 * exact type, so the visitor chooses how to handle it.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A field filled with the current date ([CURRENTDATE]).
    /// </summary>
    public class CurrentDateField : Field
    {
        public override void ApplyVisitor(IFieldVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override Task<T> ApplyVisitorAsync<T>(IAsyncFieldVisitor<T> visitor, CancellationToken cancellationToken)
        {
            // The visitor's task is returned as it is, and the cancellation token is passed on
            // unchanged.
            return visitor.VisitAsync(this, cancellationToken);
        }
    }
}
