/*
 * Declares an asynchronous visitor over field kinds: each field type has its own VisitAsync
 * overload that returns a Task of the visitor's result type T, and every overload takes a
 * cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    public interface IAsyncFieldVisitor<T>
    {
        Task<T> VisitAsync(UnknownField field, CancellationToken cancellationToken);

        Task<T> VisitAsync(DemographicsField field, CancellationToken cancellationToken);

        Task<T> VisitAsync(DictationTemplateField field, CancellationToken cancellationToken);

        Task<T> VisitAsync(DictationTimeMarkerField field, CancellationToken cancellationToken);

        Task<T> VisitAsync(ChoiceField choiceField, CancellationToken cancellationToken);

        Task<T> VisitAsync(CurrentDateField field, CancellationToken cancellationToken);

        Task<T> VisitAsync(ProblemListField field, CancellationToken cancellationToken);
    }
}
