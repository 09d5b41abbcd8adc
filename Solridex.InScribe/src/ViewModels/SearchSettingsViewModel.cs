/*
 * Holds six nullable search flags for binding. Each starts null, so an unset option is distinct
 * from false. Setters store the value and raise PropertyChanged only on an actual change, and the
 * lifted != on bool? treats null, true and false as three separate values. OnPropertyChanged is
 * private, so only these setters raise the event, one call per changed property.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The search options of the user's settings.
    /// </summary>
    public class SearchSettingsViewModel : INotifyPropertyChanged
    {
        private bool? _ShowSinglePatientRelatedArtifacts;
        private bool? _ShowSinglePatientForPartialMatch;
        private bool? _AutoLoadFirstAppointment;
        private bool? _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel;
        private bool? _SearchForPatientRelatedArtifactsOnLoadAtQALevel;
        private bool? _ShowSinglePatientArtifactFromAuthorListing;

        /// <summary>
        /// Going from null to false raises PropertyChanged, because null != false evaluates true
        /// for bool?.
        /// </summary>
        public bool? ShowSinglePatientRelatedArtifacts
        {
            get { return _ShowSinglePatientRelatedArtifacts; }
            set
            {
                if (_ShowSinglePatientRelatedArtifacts != value)
                {
                    _ShowSinglePatientRelatedArtifacts = value;
                    OnPropertyChanged(nameof(ShowSinglePatientRelatedArtifacts));
                }
            }
        }

        /// <summary>
        /// Independent of ShowSinglePatientRelatedArtifacts; setting one leaves the other field as
        /// it was.
        /// </summary>
        public bool? ShowSinglePatientForPartialMatch
        {
            get { return _ShowSinglePatientForPartialMatch; }
            set
            {
                if (_ShowSinglePatientForPartialMatch != value)
                {
                    _ShowSinglePatientForPartialMatch = value;
                    OnPropertyChanged(nameof(ShowSinglePatientForPartialMatch));
                }
            }
        }

        /// <summary>
        /// Writing true twice raises one event; moving true back to null raises a second.
        /// </summary>
        public bool? AutoLoadFirstAppointment
        {
            get { return _AutoLoadFirstAppointment; }
            set
            {
                if (_AutoLoadFirstAppointment != value)
                {
                    _AutoLoadFirstAppointment = value;
                    OnPropertyChanged(nameof(AutoLoadFirstAppointment));
                }
            }
        }

        /// <summary>
        /// Stored apart from the QA-level flag below, so the two can hold different values,
        /// including one null and one set.
        /// </summary>
        public bool? SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel
        {
            get { return _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel; }
            set
            {
                if (_SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel != value)
                {
                    _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = value;
                    OnPropertyChanged(nameof(SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel));
                }
            }
        }

        /// <summary>
        /// Has its own backing field; changing the transcription-level flag above does not touch
        /// it.
        /// </summary>
        public bool? SearchForPatientRelatedArtifactsOnLoadAtQALevel
        {
            get { return _SearchForPatientRelatedArtifactsOnLoadAtQALevel; }
            set
            {
                if (_SearchForPatientRelatedArtifactsOnLoadAtQALevel != value)
                {
                    _SearchForPatientRelatedArtifactsOnLoadAtQALevel = value;
                    OnPropertyChanged(nameof(SearchForPatientRelatedArtifactsOnLoadAtQALevel));
                }
            }
        }

        /// <summary>
        /// A fresh instance reads null here until the first assignment, which always notifies
        /// unless it assigns null.
        /// </summary>
        public bool? ShowSinglePatientArtifactFromAuthorListing
        {
            get { return _ShowSinglePatientArtifactFromAuthorListing; }
            set
            {
                if (_ShowSinglePatientArtifactFromAuthorListing != value)
                {
                    _ShowSinglePatientArtifactFromAuthorListing = value;
                    OnPropertyChanged(nameof(ShowSinglePatientArtifactFromAuthorListing));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so outside code cannot raise a refresh without changing a value.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate keeps the check and the call on the same subscriber list if one
            // unsubscribes concurrently.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
