namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// DEFAULTSELECTION(value): the value preselected or prefilled when the field has none.
    /// </summary>
    public class DefaultSelectionFieldFunction : FieldFunction
    {
        public string Value { get; set; }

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
