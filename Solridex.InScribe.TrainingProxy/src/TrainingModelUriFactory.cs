using System;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// Makes the ids of what the training proxy creates itself (sessions, previews, checked-out
    /// work, patients, tickets), in the training's own URN space so they never meet a service id.
    /// </summary>
    public static class TrainingModelUriFactory
    {
        private const string PREFIX = "urn:solridex:training:";

        public static Uri GetId(string kind)
        {
            return new Uri(PREFIX + kind);
        }

        public static Uri GetId(string kind, Guid guid)
        {
            return new Uri(PREFIX + kind + ":" + guid.ToString("N"));
        }

        public static Uri GetTranscriptionPreviewId(Guid guid)
        {
            return GetId("TranscriptionPreview", guid);
        }

        public static Uri GetTranscriptionPreviewCountsId(Uri transcriptionPreviewId)
        {
            return new Uri(transcriptionPreviewId.AbsoluteUri + ":Counts");
        }

        public static Uri GetCompanyUserId(string companyCode, string userName)
        {
            return new Uri(PREFIX + "CompanyUser:" + Uri.EscapeDataString(companyCode ?? "") + ":" + Uri.EscapeDataString(userName ?? ""));
        }
    }
}
