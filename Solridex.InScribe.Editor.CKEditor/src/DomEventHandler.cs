/*
 * Subscribes a script callback to a named DOM event on an element or, failing that, a document,
 * and unsubscribes that same callback object on Dispose.
 */
using System;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// Attaches a callback to a DOM event of an element or a document and detaches it on
    /// Dispose, with the same object, as detachEvent requires.
    /// </summary>
    internal sealed class DomEventHandler : IDisposable
    {
        private readonly object _target;
        private readonly string _eventName;
        /// <summary>
        /// Kept so detachEvent receives the same object attachEvent did; set to null once detached,
        /// which marks the handler as disposed.
        /// </summary>
        private JavaScriptCallback _callback;

        public DomEventHandler(object target, string eventName, JavaScriptCallback callback)
        {
            this._target = target;
            this._eventName = eventName;
            this._callback = callback;

            // A target that is not an element is taken to be a document; the cast throws if it is
            // neither.
            var element = target as IHTMLElement2;
            if (element != null)
            {
                element.attachEvent(eventName, callback);
            }
            else
            {
                ((IHTMLDocument3)target).attachEvent(eventName, callback);
            }
        }

        public void Dispose()
        {
            if (this._callback == null)
            {
                return;
            }

            var element = this._target as IHTMLElement2;
            if (element != null)
            {
                element.detachEvent(this._eventName, this._callback);
            }
            else
            {
                ((IHTMLDocument3)this._target).detachEvent(this._eventName, this._callback);
            }

            // Clearing it makes a second Dispose return at once instead of detaching again.
            this._callback = null;
        }
    }
}
