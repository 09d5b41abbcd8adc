namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// NOPROGRESS: filling this field does not move on to the next one.
    /// </summary>
    public class NoProgressFieldFunction : FieldFunction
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
