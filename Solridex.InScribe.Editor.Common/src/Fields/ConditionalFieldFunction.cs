namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// CONDITIONAL(field name, field value, true value, false value): when the field has no value,
    /// it takes TrueValue if the discrete data named FieldName equals FieldValue, else FalseValue.
    /// </summary>
    public class ConditionalFieldFunction : FieldFunction
    {
        public string FieldName { get; set; }

        public string FieldValue { get; set; }

        public string TrueValue { get; set; }

        public string FalseValue { get; set; }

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
