/*
 * An exception whose message is built by passing the format and arguments to string.Format.
 */
using System;

namespace Solridex.InScribe.Editor.CKEditor
{
    internal class SpellcheckException : Exception
    {
        public SpellcheckException(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }
    }
}
