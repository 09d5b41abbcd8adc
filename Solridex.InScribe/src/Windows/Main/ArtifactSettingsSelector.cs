using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// How the main window's artifact searches treat their results. The job's pool can demand a
    /// behaviour whatever the user set ("Always..."); otherwise the user's search settings decide.
    /// A missing pool or setting counts as off.
    /// </summary>
    public static class ArtifactSettingsSelector
    {
        /// <summary>
        /// Whether a patient search that finds one patient shows it to be chosen, instead of
        /// taking it at once.
        /// </summary>
        public static bool ShouldShowSinglePatientArtifact(PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysShowSinglePatientArtifact == true
                || searchSettings?.ShowSinglePatientForPartialMatch == true;
        }

        /// <summary>
        /// The same for a patient search started from the author's appointment listing.
        /// </summary>
        public static bool ShouldShowSinglePatientArtifactFromAuthorListing(PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysShowSinglePatientArtifactFromAuthorListing == true
                || searchSettings?.ShowSinglePatientArtifactFromAuthorListing == true;
        }

        /// <summary>
        /// The same for the patient's appointments (or orders) found after the patient.
        /// </summary>
        public static bool ShouldShowSinglePatientRelatedArtifact(PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysShowSinglePatientRelatedArtifact == true
                || searchSettings?.ShowSinglePatientRelatedArtifacts == true;
        }

        /// <summary>
        /// Whether applying a patient also applies the appointment fields the patient carries.
        /// </summary>
        public static bool ShouldApplyFirstPatientVisitArtifact(PoolSettings poolSettings, SearchSettings searchSettings)
        {
            return poolSettings?.AlwaysLoadFirstPatientVisitArtifact == true
                || searchSettings?.AutoLoadFirstAppointment == true;
        }

        /// <summary>
        /// Whether applying an artifact overwrites every field it covers, empty ones included,
        /// as the settings of the job's document type ask; otherwise only the artifact's values
        /// are written.
        /// </summary>
        public static async Task<bool> ShouldApplyAllArtifactFieldsAsync(Uri documentType, CachingSubsystem cachingSubsystem, DatabaseSubsystem databaseSubsystem, CancellationToken cancellationToken)
        {
            if (documentType == null || !databaseSubsystem.TryGetClientDocumentType(documentType, out ClientDocumentType documentTypeEntity))
            {
                return false;
            }

            ClientDocumentTypeSettings settings = await cachingSubsystem.GetClientDocumentTypeSettingsAsync(documentTypeEntity, cancellationToken);
            return settings?.UpdateAllArtifactFieldsOnApply == true;
        }
    }
}
