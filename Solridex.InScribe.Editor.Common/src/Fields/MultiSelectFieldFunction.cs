namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// MULTISELECT or MULTISELECT(conjunction): several choices may be chosen, joined by the
    /// conjunction (null when none is written).
    /// </summary>
    public class MultiSelectFieldFunction : FieldFunction
    {
        public string Conjunction { get; set; }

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
