using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// The place where a section of the patient's problem list goes ([LIST Allergies]). A document
    /// holds at most one (see IEditor.InsertTemplateAsync).
    /// </summary>
    public class ProblemListField : Field
    {
        /// <summary>
        /// The problem list section to insert; null when the field names none.
        /// </summary>
        public string Name { get; set; }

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
