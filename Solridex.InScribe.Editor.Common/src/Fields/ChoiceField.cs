using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A field the user fills by typing or by choosing ([FIELD Side|LIST(Left,Right)]). The
    /// choices are those of its LIST functions; without one the user types the value.
    /// </summary>
    public class ChoiceField : Field
    {
        /// <summary>
        /// The values offered by the field's LIST functions, in order; empty when it has none.
        /// </summary>
        public IEnumerable<string> Choices
        {
            get { return this.ListFunctions.SelectMany(i => i.Choices); }
        }

        /// <summary>
        /// Whether the user may enter a value that is not one of the choices.
        /// </summary>
        public bool CanChooseOther
        {
            get { return this.ListFunctions.Any(i => i.CanChooseOther); }
        }

        private IEnumerable<ListFieldFunction> ListFunctions
        {
            get { return (this.Functions ?? new List<FieldFunction>()).OfType<ListFieldFunction>(); }
        }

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
