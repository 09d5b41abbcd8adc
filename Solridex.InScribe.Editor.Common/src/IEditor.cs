using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Editor.Common.Spellchecking;

namespace Solridex.InScribe.Editor.Common
{
    /// <summary>
    /// Provides a rich text editor component.
    /// </summary>
    public interface IEditor
    {
        /// <summary>
        /// Load document content from a stream.
        /// </summary>
        /// <remarks>
        /// The content will replace any existing content.
        /// </remarks>
        /// <param name="stream">The stream containing the content.</param>
        /// <param name="contentType">Specifies the type of content in the stream.</param>
        /// <param name="encoding">Specifies the text encoding contained in the stream.</param>
        Task LoadDocumentAsync(Stream stream, ContentFormat contentType, Encoding encoding);

        /// <summary>
        /// Save document to a stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="encoding">The encoding.</param>
        Task SaveDocumentAsync(Stream stream, Encoding encoding);

        /// <summary>
        /// Set the document to an empty document.
        /// </summary>
        /// <param name="contentType">Specifies the type of content.</param>
        /// <remarks>
        /// The new document is initialized with an empty state and is not dirty.
        /// </remarks>
        Task CreateNewDocumentAsync(ContentFormat contentType);

        /// <summary>
        /// Set the document to a document created from a template.
        /// </summary>
        /// <param name="documentTemplateStream">The document template stream.</param>
        /// <param name="contentType">Specifies the type of content.</param>
        /// <param name="encoding">Specifies the encoding of the document template stream.</param>
        /// <remarks>
        /// The new document is initialized with an empty state and is not dirty.
        /// This method is used to create a document with standard meta data (e.g. CDA headers).
        /// </remarks>
        Task CreateNewDocumentAsync(Stream documentTemplateStream, ContentFormat contentType, Encoding encoding);

        /// <summary>
        /// Insert text content.
        /// </summary>
        /// <param name="text">The text content.</param>
        /// <remarks>
        /// Inserts text content at the caret position.
        /// </remarks>
        void InsertText(string text);

        /// <summary>
        /// Insert HTML content.
        /// </summary>
        /// <param name="html">The HTML content.</param>
        /// <remarks>
        /// Inserts HTML content at the caret position.
        /// The HTML content should be a fragment style HTML document content 
        /// (i.e. does not have HTML, HEAD, BODY tags)
        /// </remarks>
        void InsertHTML(string html);

        /// <summary>
        /// Inserts a template into the document.
        /// </summary>
        /// <param name="stream">The template stream.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="processBracketField">if set to <c>true</c> [process bracket field].</param>
        /// <remarks>
        /// Inserting a template into the document will replace bracket fields
        /// (e.g. [FIELD Patient Name]) in the template, with matching bracket fields
        /// in the existing document.
        /// An error will be thrown if the template defined a <code>DICT</code> or <code>LIST</code> field
        /// and the document already had a <code>DICT</code> or <code>LIST</code> field defined.
        /// </remarks>
        Task InsertTemplateAsync(Stream stream, Encoding encoding, bool processBracketField);

        /// <summary>
        /// Add a listener to the editor.
        /// </summary>
        /// <param name="listener">The listener object.</param>
        void AddListener(IEditorSink listener);

        /// <summary>
        /// Remove a listener from the editor.
        /// </summary>
        /// <param name="listener">The listener object.</param>
        void RemoveListener(IEditorSink listener);
        
        /// <summary>
        /// Inserts a field into the document.
        /// </summary>
        /// <param name="field">A field object.</param>
        void InsertField(Field field);

        /// <summary>
        /// Select next uncompleted field.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The selected field or null if no uncompleted field found.</returns>
        Task<Field> SelectNextFieldAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Removes all remaining uncompleted fields.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task RemoveRemainingFieldsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Moves the selection to the start of the document.
        /// </summary>
        void MoveToStart();

        /// <summary>
        /// Runs spell-check on the document.
        /// </summary>
        /// <param name="consumer">A <see cref="ISpellcheckConsumer"/> callback instance.</param>
        /// <remarks>
        /// Spell-check will be done by whatever settings have been previously set with the <see cref="SetSpellcheckingSettings"/> function.
        /// </remarks>
        Task SpellCheckAsync(ISpellcheckConsumer consumer);

        /// <summary>
        /// Gets the current spellchecking settings.
        /// </summary>
        /// <returns>A representation of the current spellchecking settings.</returns>
        SpellcheckSettings GetSpellcheckingSettings();

        /// <summary>
        /// Gets the current settings for the dictionaries in use by the instancee.
        /// </summary>
        /// <returns>A representation of the dictionaries in use.</returns>
        DictionarySettings GetDictionarySettings();

        /// <summary>
        /// Sets the spellchecking settings in use by this instance.
        /// </summary>
        /// <param name="spellcheckingSettings">Settings to push into the instance.</param>
        void SetSpellcheckingSettings(SpellcheckSettings spellcheckingSettings);

        /// <summary>
        /// Sets the settings for the dictionaries in use by this instance.
        /// </summary>
        /// <param name="dictionarySettings">Dictionary options to be pushed into the instance.</param>
        void SetDictionarySettings(DictionarySettings dictionarySettings);

        /// <summary>
        /// Sets the directory containing the Stedman's custom dictionary in use by this instance.
        /// </summary>
        /// <param name="dictionaryPath">Path to the folder containing the dictionary.</param>
        void SetStedmansDictionary(string dictionaryPath);

        void SetCdaOptions(CDA.CDAOptions cdaOptions);

        /// <summary>
        /// Queries whether or not the document has any visible content.
        /// </summary>
        bool HasVisibleContent { get; }

        /// <summary>
        /// Queries whether the document has been modified.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Gets ASR flag from the document.
        /// </summary>
        bool IsASR { get; }

        /// <summary>
        /// Checks if the document has this text.
        /// </summary>
        /// <param name="text">Input text.</param>
        /// <returns>True if the document has the specified text.</returns>
        bool ContainsText(string text);

        /// <summary>
        /// Gets portion of text that the user highlighted.
        /// </summary>
        /// <returns>Highlighted text.</returns>
        string GetSelectedText();

        /// <summary>
        /// Gets or sets read-only mode.
        /// </summary>
        /// <remarks>
        /// In read-only mode, the editor component is not editable.
        /// </remarks>
        /// <value>
        ///   <c>true</c> if is read only; otherwise, <c>false</c>.
        /// </value>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Initializes an <see cref="IEditor"/> instance.
        /// </summary>
        /// <param name="ckEditorEndpoint">CKEditor endpoint.</param>
        /// <remarks>
        /// This function needs to be called before any other members invoked in this instance.
        /// </remarks>
        Task InitializeAsync(Uri ckEditorEndpoint);

        /// <summary>
        /// Gets the object that represents the text selection.
        /// </summary>
        /// <value>
        /// The current selection.
        /// </value>
        SelectionState Selection { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [show hidden glyphs].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show hidden glyphs]; otherwise, <c>false</c>.
        /// </value>
        bool IsShowingGlyphs { get; set; }

        /// <summary>
        /// Gets or sets the zoom level.
        /// </summary>
        /// <value>
        /// The zoom level.
        /// </value>
        double ZoomLevel { get; set; }

        /// <summary>
        /// Gets or sets a flag whether to enable or disable SCAYT
        /// </summary>
        /// <value>
        ///   <c>true</c> to enable SCAYT; otherwise, <c>false</c>.
        /// </value>
        bool IsScaytEnabled { get; set; }

        /// <summary>
        /// Gets or sets a flag whether to enable or disable AutoCapitalization
        /// </summary>
        /// <value>
        ///   <c>true</c> to enable AutoCapitalization; otherwise, <c>false</c>.
        /// </value>
        bool IsAutoCapitalizationEnabled { get; set; }
        
        /// <summary>
        /// Gets or sets the color to show the voice cursor.
        /// </summary>
        Color VoiceCursorColor { get; set; }
        
        /// <summary>
        /// Gets the voice cursor fragment that has the caret.
        /// </summary>
        /// <returns>Voice cursor fragment with caret.</returns>
        VoiceCursor.VoiceCursorFragment GetVoiceCursorFragmentAtCaret();

        /// <summary>
        /// Gets or sets a flag whether the voice cursor is attached or not.
        /// </summary>
        bool IsVoiceCursorAttached { get; set; }

        /// <summary>
        /// Positions the voice cursor at a specified fragment position.
        /// </summary>
        /// <param name="time">The relative time position.</param>
        /// <returns>Voice cursor fragment.</returns>
        /// <remarks>
        /// The current version of IV Walk does not allow jumping that also requires to request for additional data.
        /// Although such a feature can be added in the future. The parameters need to be updated to ensure 
        /// backwards compatibility.
        /// </remarks>
        VoiceCursor.VoiceCursorFragment MoveVoiceCursor(TimeSpan time);

        /// <summary>
        /// Gets the current voice cursor position.
        /// </summary>
        /// <returns>Voice cursor fragment.</returns>
        VoiceCursor.VoiceCursorFragment GetVoiceCursor();

        /// <summary>
        /// Prepares prior transcription to be attached to the document.
        /// </summary>
        /// <param name="priorTranscriptionHTML">Prior transcription html.</param>
        /// <returns>Snippet to attach in document to render prior transcription.</returns>
        string PreparePriorTranscriptionForView(string priorTranscriptionHTML);

        /// <summary>
        /// Splits document and returns the document as HTML in parts: Transcription and Prior Transcription
        /// </summary>
        /// <returns>Prior transcription html.</returns>
        string SplitTranscription();

        /// <summary>
        /// Adds a bookmark at the selected position.
        /// </summary>
        /// <param name="id">A unique identifier for the bookmark.</param>
        void AddBookmark(string id);

        /// <summary>
        /// Removes a bookmark from the document.
        /// </summary>
        /// <param name="id">The identifier for the bookmark.</param>
        void RemoveBookmark(string id);

        /// <summary>
        /// Scrolls the document and selects the current location of the given bookmark.
        /// </summary>
        /// <param name="id">The identifier for the bookmark.</param>
        void GoToBookmark(string id);

        /// <summary>
        /// Fixes slowness issues in IE.
        /// </summary>
        Task FixSlownessAsync();

        /// <summary>
        /// Sets focus to the editor instance.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Sets times for conditions that need to be checked for auto text.
        /// </summary>
        /// <param name="initialIdleTime">The initial idle time for triggering the auto text event.</param>
        /// <param name="totalIdleTime">The total idle time for triggering the auto text event.</param>
        /// <param name="totalActivityTime">The total activity time for triggering the auto text event.</param>
        /// <remarks>Disabled by default. To enable checking for autotext, functionality, this method should be called.</remarks>
        void SetActivityTimers(TimeSpan? initialIdleTime, TimeSpan? totalIdleTime, TimeSpan? totalActivityTime);

        /// <summary>
        /// Gets the current initial idle time.
        /// </summary>
        TimeSpan? GetInitialIdleTime();

        /// <summary>
        /// Gets the current total idle time.
        /// </summary>
        TimeSpan? GetTotalIdleTime();

        /// <summary>
        /// Gets the current total activity time.
        /// </summary>
        TimeSpan? GetTotalActivityTime();

        /// <summary>
        /// Gets editor version.
        /// </summary>
        string GetEditorVersion();
    }
}
