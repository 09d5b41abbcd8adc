namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A function of a field, written after the field's name in its bracket text (e.g. the
    /// TEXTCASE(Upper) of [FIELD Side|TEXTCASE(Upper)]). Filling a field runs a read pass, a
    /// transform pass and a write-back pass over its functions, hence the two visitor forms.
    /// </summary>
    public abstract class FieldFunction
    {
        public abstract void ApplyVisitor(IFieldFunctionVisitor visitor);

        public abstract T ApplyVisitor<T>(IFieldFunctionVisitor<T> visitor);
    }
}
