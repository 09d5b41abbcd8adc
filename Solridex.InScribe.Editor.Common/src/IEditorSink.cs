using System;
using Solridex.InScribe.Editor.Common.AutoText;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Editor.Common.VoiceCursor;

namespace Solridex.InScribe.Editor.Common
{
    /// <summary>
    /// A listener interface for event that occur in the <see cref="IEditor"/>.
    /// </summary>
    /// <seealso cref="IEditor.AddListener"/>
    public interface IEditorSink
    {
        /// <summary>
        /// Called when the user selects a field in the <see cref="IEditor"/>'s content.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="field">The field object.</param>
        void OnFieldSelected(IEditor sender, Field field);

        /// <summary>
        /// Called when an auto text is matched.
        /// </summary>
        /// <remarks>
        /// A completion <see cref="AutoText.AutoTextWord"/> is sent by the <see cref="IEditor"/>.
        /// The first word is the static text that was matched, and the second word is the text
        /// that should replace. The substitute text from this completion also gets translated to
        /// an standard CDA <code>printFormType</code> element if available.
        /// </remarks>
        /// <param name="sender">The sender.</param>
        /// <param name="autoTextWord">The auto text word.</param>
        void OnAutoText(IEditor sender, AutoTextWord autoTextWord);

        /// <summary>
        /// Called when auto text function completes.
        /// </summary>
        /// <param name="editor">InScribe editor instance.</param>
        void OnAutoTextComplete(IEditor editor);

        /// <summary>
        /// Called when spell check finishes.
        /// </summary>
        /// <param name="editor">InScribe editor instance.</param>
        void OnSpellCheck(IEditor editor);

        /// <summary>
        /// Called when an editor error occurs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="exception">The exception.</param>
        void OnException(IEditor sender, Exception exception);

        /// <summary>
        /// Called when a client-side JavaScript error occurs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="url">The url.</param>
        /// <param name="line">The line.</param>
        /// <param name="message">The message.</param>
        void OnJavaScriptError(IEditor sender, Uri url, int line, string message);

        /// <summary>
        /// Called when the voice cursor fragment is double clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="voiceCursorFragment">The voice cursor fragment.</param>
        void OnVoiceCursorFragmentDoubleClick(IEditor sender, VoiceCursorFragment voiceCursorFragment);
    }
}
