namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// TEXTCASE(Upper|Lower|Title|Sentence): the casing applied to the field's value.
    /// </summary>
    public class TextCaseFieldFunction : FieldFunction
    {
        public TextCase Value { get; set; }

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
