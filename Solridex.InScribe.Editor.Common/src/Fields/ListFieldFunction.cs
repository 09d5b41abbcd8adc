using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// LIST(choice, choice, ...): the values the user chooses from. A last item written as ... (three
    /// dots) allows a value that is not in the list.
    /// </summary>
    public class ListFieldFunction : FieldFunction
    {
        public IList<string> Choices { get; set; } = new List<string>();

        public bool CanChooseOther { get; set; }

        public override void ApplyVisitor(IFieldFunctionVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }
    }
}
