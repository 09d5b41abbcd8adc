namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// HIDDEN: the field is filled (and its discrete data set) but its text is left out.
    /// </summary>
    public class HiddenFieldFunction : FieldFunction
    {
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
