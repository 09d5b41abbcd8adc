using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// The place of a template where the dictated text goes ([DICT]). A document holds at most one
    /// (see IEditor.InsertTemplateAsync).
    /// </summary>
    public class DictationTemplateField : Field
    {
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
