/*
 * Void visitor with one Visit overload per field kind, UnknownField included, so results come only
 * from the implementer's side effects.
 */
namespace Solridex.InScribe.Editor.Common.Fields
{
    public interface IFieldVisitor
    {
        void Visit(UnknownField field);
        void Visit(DemographicsField field);
        void Visit(DictationTemplateField field);
        void Visit(DictationTimeMarkerField field);
        void Visit(ChoiceField field);
        void Visit(CurrentDateField field);
        void Visit(ProblemListField field);
    }
}
