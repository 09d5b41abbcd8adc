/*
 * Visitor over field function kinds where each Visit overload returns a T; since every overload is
 * required, adding a function kind means adding a member here and implementing it in each visitor.
 */
namespace Solridex.InScribe.Editor.Common.Fields
{
    public interface IFieldFunctionVisitor<T>
    {
        T Visit(CaptionFieldFunction fieldFunction);
        T Visit(ConditionalFieldFunction fieldFunction);
        T Visit(DefaultSelectionFieldFunction fieldFunction);
        T Visit(GetDiscreteDataFieldFunction fieldFunction);
        T Visit(HiddenFieldFunction fieldFunction);
        T Visit(MultiSelectFieldFunction fieldFunction);
        T Visit(NoProgressFieldFunction fieldFunction);
        T Visit(SetDiscreteDataFieldFunction fieldFunction);
        T Visit(TextCaseFieldFunction fieldFunction);
        /// <summary>
        /// UnknownFieldFunction has its own overload, so implementers must produce a result for it
        /// too.
        /// </summary>
        T Visit(UnknownFieldFunction fieldFunction);
        T Visit(ListFieldFunction fieldFunction);
    }
}
