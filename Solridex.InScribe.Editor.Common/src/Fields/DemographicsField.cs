using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A field filled from a demographic value of the job ([DEMOGRAPHICS PatientName]).
    /// </summary>
    public class DemographicsField : Field
    {
        public DemographicsFieldReference Reference { get; set; }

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
