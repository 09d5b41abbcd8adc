using System;
using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe
{
    /// <summary>
    /// Turns a transcription's content type URI into the media type sent and received for it, and
    /// back. Unknown values give null, so the callers fall back to the defaults (HTML).
    /// </summary>
    public static class ServiceProxyContentTypesExtensions
    {
        public static string GetTranscriptionMediaType(this Uri contentType)
        {
            string mediaType;
            return ContentTypes.TryGetMimeType(contentType, out mediaType) ? mediaType : null;
        }

        public static Uri GetTranscriptionContentTypeUri(string mediaType)
        {
            Uri contentType;
            return ContentTypes.TryGetUriByMimeType(mediaType, out contentType) ? contentType : null;
        }

        public static Uri GetDefaultTranscriptionContentType()
        {
            return ContentTypes.HTMLUri;
        }

        public static string GetDefaultTranscriptionMediaType()
        {
            return ContentTypes.HTMLMediaType;
        }
    }
}
