/*
 * Search behavior flags, most of them defaulting to false, plus one flag whose default is derived
 * lazily from an obsolete predecessor.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class SearchSettings {

		private bool? _ShowSinglePatientArtifactFromAuthorListing;


		public SearchSettings() {
			ShowSinglePatientRelatedArtifacts = false;
			ShowSinglePatientForPartialMatch = false;
			AutoLoadFirstAppointment = false;
			// Set to null on purpose, so that the getter computes the value from
			// AutoLoadFirstPatientFromDictatorListing on the first read.
			ShowSinglePatientArtifactFromAuthorListing = default(bool?);
			SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = false;
			SearchForPatientRelatedArtifactsOnLoadAtQALevel = false;
		}

		public bool? ShowSinglePatientRelatedArtifacts { get; set; }
		public bool? ShowSinglePatientForPartialMatch { get; set; }
		public bool? AutoLoadFirstAppointment { get; set; }
		public bool? SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel { get; set; }
		public bool? SearchForPatientRelatedArtifactsOnLoadAtQALevel { get; set; }
		public bool? ShowSinglePatientArtifactFromAuthorListing {
			get {
				// On a read while the value is null, the getter inverts the obsolete flag and
				// treats null as false: unset gives true, and true gives false. The result is
				// cached, so later changes to the old flag are ignored.
				if (!_ShowSinglePatientArtifactFromAuthorListing.HasValue) {
					_ShowSinglePatientArtifactFromAuthorListing = !AutoLoadFirstPatientFromDictatorListing.GetValueOrDefault(false);
				}

				return _ShowSinglePatientArtifactFromAuthorListing;
			}
			set {
				// Assigning null here makes the next read compute the value from the obsolete flag
				// again.
				_ShowSinglePatientArtifactFromAuthorListing = value;
			}
		}
		[System.Obsolete("Replaced with ShowSinglePatientArtifactFromAuthorListing")]
		public bool? AutoLoadFirstPatientFromDictatorListing { get; set; }
	}
}
