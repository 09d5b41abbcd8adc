using System;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe
{
    /// <summary>
    /// The editor's format for a transcription content type of the service.
    /// </summary>
    public static class EditorContentTypeExtensions
    {
        /// <summary>
        /// The CDA content type is edited as CDA; any other, and none, as HTML (the default
        /// transcription content type).
        /// </summary>
        public static ContentFormat GetEditorContentType(this Uri contentType)
        {
            return contentType?.OriginalString == ContentTypes.CDAUriString ? ContentFormat.CDA : ContentFormat.HTML;
        }
    }
}
