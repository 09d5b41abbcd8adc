namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// CAPTION(text): the caption of the prompt that fills the field, instead of "Fill ... with:".
    /// </summary>
    public class CaptionFieldFunction : FieldFunction
    {
        public string Text { get; set; }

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
