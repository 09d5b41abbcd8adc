using System;
using System.Runtime.InteropServices;
using Solridex.InScribe.Editor.CKEditor.Interop;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// A .NET function that script can call: script (and attachEvent) invoke an object's default
    /// member, DispId 0, with the call's arguments.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class JavaScriptCallback
    {
        private readonly JavaScriptCallbackDelegate _handler;

        public JavaScriptCallback(JavaScriptCallbackDelegate handler)
        {
            this._handler = handler;
        }

        /// <summary>
        /// For a script callback that answers with one string.
        /// </summary>
        public JavaScriptCallback(Action<string> handler)
            : this((ref object result, object[] args) => handler(args != null && args.Length > 0 ? Convert.ToString(args[0]) : null))
        {
        }

        [DispId(0)]
        public object Call(params object[] args)
        {
            object result = null;
            this._handler(ref result, args ?? new object[0]);
            return result;
        }
    }
}
