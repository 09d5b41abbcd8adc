using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// A function whose name is not known. It keeps its name and arguments, so writing it back gives
    /// the text it was read from.
    /// </summary>
    public class UnknownFieldFunction : FieldFunction
    {
        public string Name { get; set; }

        /// <summary>
        /// The arguments as written; null when the name has no parentheses.
        /// </summary>
        public IList<string> Arguments { get; set; }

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
