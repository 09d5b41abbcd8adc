namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// GETDISCRETEDATA(name): an empty field takes the value of the job's discrete data of that name.
    /// </summary>
    public class GetDiscreteDataFieldFunction : FieldFunction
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
