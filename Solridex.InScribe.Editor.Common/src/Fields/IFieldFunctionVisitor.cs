/*
 * Declares a visitor over field function kinds, with one Visit overload for each function type.
 * The overloads return nothing, so any result must be kept in the visitor's own state. Adding a
 * function type means adding an overload here and in every implementation.
 */
namespace Solridex.InScribe.Editor.Common.Fields
{
    public interface IFieldFunctionVisitor
    {
        void Visit(CaptionFieldFunction fieldFunction);

        void Visit(ConditionalFieldFunction fieldFunction);

        void Visit(DefaultSelectionFieldFunction fieldFunction);

        void Visit(GetDiscreteDataFieldFunction fieldFunction);

        void Visit(HiddenFieldFunction fieldFunction);

        void Visit(MultiSelectFieldFunction fieldFunction);

        void Visit(NoProgressFieldFunction fieldFunction);

        void Visit(SetDiscreteDataFieldFunction fieldFunction);

        void Visit(TextCaseFieldFunction fieldFunction);

        void Visit(UnknownFieldFunction fieldFunction);

        void Visit(ListFieldFunction fieldFunction);
    }
}
