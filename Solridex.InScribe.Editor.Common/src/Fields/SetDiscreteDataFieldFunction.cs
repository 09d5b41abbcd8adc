namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// SETDISCRETEDATA(name): the field's final value is stored as the job's discrete data of that
    /// name.
    /// </summary>
    public class SetDiscreteDataFieldFunction : FieldFunction
    {
        public string Name { get; set; }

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
